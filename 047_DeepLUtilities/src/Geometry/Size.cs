namespace DeepL.Utilities.Geometry;

/// <summary>
/// A width and height, e.g. of a screen or window.
/// </summary>
public sealed record Size(double Width, double Height);
