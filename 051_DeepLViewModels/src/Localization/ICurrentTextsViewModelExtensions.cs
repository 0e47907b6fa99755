using System.Globalization;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Localization;

public static class ICurrentTextsViewModelExtensions
{
    private static readonly string[] Units = ["B", "KB", "MB", "GB", "TB"];

    /// <summary>
    /// Formats a size in the largest unit of 1024 that it reaches, with the number format of the UI
    /// language: 1536 gives "1.5 KB", or "1.5 KB (1,536 B)" with the bytes included.
    /// </summary>
    public static string FormatByteCount(this ICurrentTextsViewModel currentTextsViewModel, long byteCount, bool includeBytesInFormatting)
    {
        var culture = currentTextsViewModel.CurrentOption.CultureInfo;
        double size = byteCount;
        var unit = 0;
        while (Math.Abs(size) >= 1024 && unit < Units.Length - 1)
        {
            size /= 1024;
            unit++;
        }

        if (unit == 0)
        {
            return $"{byteCount.ToString("N0", culture)} {Units[0]}";
        }

        var formatted = $"{size.ToString("0.#", culture)} {Units[unit]}";
        return includeBytesInFormatting ? $"{formatted} ({byteCount.ToString("N0", culture)} {Units[0]})" : formatted;
    }
}
