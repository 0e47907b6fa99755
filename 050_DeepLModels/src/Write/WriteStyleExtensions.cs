namespace DeepL.Models.Write;

public static class WriteStyleExtensions
{
    /// <summary>
    /// The value the backend and the statistics take: the style's name, or empty for None.
    /// </summary>
    public static string ToValue(this WriteStyle writeStyle) => writeStyle == WriteStyle.None ? string.Empty : writeStyle.ToString();
}
