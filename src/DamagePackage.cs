/*
 * Pairs an integer damage amount with the GameObject that owns it.
 */
using UnityEngine;

public struct DamagePackage
{
    public int           Damage;
    public GameObject    Owner;
}
