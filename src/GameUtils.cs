/*
 * Holds a static helper that destroys every child under a transform, plus small enums naming trick
 * kinds, trick moves, interpolation timing and wheel roles.
 */
using UnityEngine;

public class GameUtils
{
    /// <summary>
    /// Destroys every child of the transform.
    /// </summary>
    public static void Clear(Transform root)
    {
        // Walks from the last child down to index 0, so each GetChild index stays valid even if
        // children drop out of the list during the loop.
        for (int i = root.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(root.GetChild(i).gameObject);
        }
    }
}

public enum Tricks 
{
    Drift, 
    Air,
    Reverse,
    Rotate,
    Aspiration,
    Landing,
    Takedown,
    None
}

public enum TrickType
{
    FrontFlip,
    BackFlip,
    BarrelLeft,
    BarrelRight,
    SwitchLeft,
    SwitchRight
}

public enum ValueInterpolation
{
    Early,
    Linear,
    Late,
    None
}

public enum WheelType
{
    Driving,
    Guiding
}
