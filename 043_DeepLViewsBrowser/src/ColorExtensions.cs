namespace DeepL.Views.Browser;

public static class ColorExtensions
{
    /// <summary>
    /// The color as the browser takes it: ARGB packed into one value, alpha in the highest byte.
    /// </summary>
    public static uint ToUInt(this System.Drawing.Color color) => (uint)color.ToArgb();
}
