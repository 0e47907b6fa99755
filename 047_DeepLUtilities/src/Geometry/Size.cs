namespace DeepL.Utilities.Geometry
{
    /// <summary>
    /// Width and height of a screen or window, in device-independent pixels.
    /// </summary>
    public readonly record struct Size(double Width, double Height);
}
