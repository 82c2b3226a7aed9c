using UnityEngine;

public enum Tricks 
{
    Drift, 
    Air,
    Reverse,
    Rotate,
    Aspiration,
    Landing,
    Takedown,
    /// <summary>
    /// None is last, so it is not the default zero value.
    /// </summary>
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
    /// <summary>
    /// Early, Linear and Late name the shape of the interpolation curve.
    /// </summary>
    Early,
    Linear,
    Late
}

public enum WheelType
{
    Driving,
    Guiding
}
