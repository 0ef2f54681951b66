/*
 * Defines a water quality enum and a per-object teleport height offset.
 */
using UnityEngine;

public enum WaterQuality
{
    High = 2,
    Medium = 1,
    Low = 0
}

public class CanTeleport : MonoBehaviour
{
    public float teleportHeightOffset = 4.0F;
}
