/*
 * Classifies a target's behavior as static, moving or flying.
 */
using UnityEngine;

public enum TargetBehavior
{
    Static,
    Moving,
    Flying
}
