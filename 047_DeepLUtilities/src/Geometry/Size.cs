<<<<<<< HEAD
namespace DeepL.Utilities.Geometry
{
    /// <summary>
    /// Width and height of a screen or window, in device-independent pixels.
    /// </summary>
    public readonly record struct Size(double Width, double Height);
}
=======
namespace DeepL.Utilities.Geometry;

/// <summary>
/// A width and height, e.g. of a screen or window.
/// </summary>
public sealed record Size(double Width, double Height);
>>>>>>> statistics
