/*
 * Static class holding one private mouse-locked flag, initially false.
 */
using UnityEngine;

public static class MouseLock
{
	private static bool mouseLocked;
}
