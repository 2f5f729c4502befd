/// <summary>
/// Option values for a texture packer, shader use, shadow occluders, square sizes, starfield
/// layouts, surfaces, nebula colour sources, output curves, render queues and spacetime effects,
/// plus the AnimationOrTween namespace's play direction, enable and disable conditions and event
/// triggers. The enums here carry values only; nothing in this file acts on them.
/// </summary>
public enum SGT_PackerBorder
{
    Transparent,
    Clamp,
    Repeat
}

public enum SGT_PackerBorderSize
{
    None,
    OnePixel,
    TenPercent,
    TwentyPercent,
    ThirtyPercent,
    FourtyPercent,
    FiftyPercent
}

public enum SGT_PackerResult
{
    Success,
    AtlasTooSmall,
    NotEnoughAtlases,
    Unknown
}

public enum SGT_PackerTrim
{
    None,
    Transparent,
    Colour,
    Auto
}

public enum SGT_ShaderUsage
{
    NeverEnabled,
    SometimesEnabled,
    AlwaysEnabled
}

public enum SGT_ShadowOccluder
{
    Ring,
    Planet
}

public enum SGT_SquareSize
{
    /// <summary>
    /// Each member's value equals the number in its name, so a cast to int yields that number
    /// directly, e.g. 256 for Square256.
    /// </summary>
    Square32 = 32,
    Square64 = 64,
    Square128 = 128,
    Square256 = 256,
    Square512 = 512,
    Square1024 = 1024,
    Square2048 = 2048
}

public enum SGT_StarfieldDistribution
{
    OnSphere,
    OnDome,
    OnCircle,
    OnCube,
    InSphere,
    InDome,
    InCircle,
    InCube,
    EllipticalGalaxy
}

public enum SGT_SurfaceConfiguration
{
    Sphere,
    Cube
}

public enum SgtNebulaSource
{
    None,
    Red,
    Green,
    Blue,
    Alpha,
    AverageRgb,
    MinRgb,
    MaxRgb
}

public enum SgtOutputMode
{
    Linear,
    Logarithmic
}

public enum SgtRenderQueue
{
    /// <summary>
    /// Values are explicit and match Unity's built-in render queue numbers, so a cast to int gives
    /// the queue directly, e.g. 3000 for Transparent.
    /// </summary>
    Background = 1000,
    Geometry = 2000,
    AlphaTest = 2450,
    Transparent = 3000,
    Overlay = 4000
}

public enum SgtSpacetimeEffect
{
    Pinch,
    Offset
}

namespace AnimationOrTween
{
    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward are -1 and 1 with Toggle at 0, so a cast to int gives a signed step.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        /// <summary>
        /// Uses the same -1, 0, 1 layout as Direction, where the sign names the direction after
        /// which the object is disabled.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        /// <summary>
        /// Only fires when the selected state changes.
        /// </summary>
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        /// <summary>
        /// Only fires when the UICamera listens for this event, and the double-click notification is sent out.
        /// </summary>
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
