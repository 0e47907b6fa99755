using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DeepL.Views.Helper;

/// <summary>
/// Fills a text block from a localized text whose placeholders {0}, {1}, … stand for inlines.
/// </summary>
public static class TextBlockExtensions
{
    /// <summary>
    /// The text around the placeholders becomes plain runs; placeholder n becomes inlines[n]. A
    /// placeholder without an inline is left out.
    /// </summary>
    public static void ReplacePlaceholderWithInline(this TextBlock textBlock, string text, params Inline[] inlines)
    {
        textBlock.Inlines.Clear();
        var parts = Regex.Split(text, @"\{(\d+)\}");
        for (var i = 0; i < parts.Length; ++i)
        {
            // Split puts the captured placeholder numbers at the odd indexes.
            if (i % 2 == 0)
            {
                if (parts[i].Length > 0)
                {
                    textBlock.Inlines.Add(new Run(parts[i]));
                }
            }
            else if (int.Parse(parts[i]) < inlines.Length)
            {
                textBlock.Inlines.Add(inlines[int.Parse(parts[i])]);
            }
        }
    }

    public static void ReplacePlaceholderWithBoldText(this TextBlock textBlock, string text, string boldText)
        => textBlock.ReplacePlaceholderWithInline(text, new Bold(new Run(boldText)));
}
