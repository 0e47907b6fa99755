using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace DeepL.Views.Helper;

public static class TextBlockHelper
{
    /// <summary>
    /// A hyperlink showing the text that runs the command when clicked; a null style keeps the
    /// default look.
    /// </summary>
    public static Hyperlink CreateHyperlinkInline(string text, ICommand command, Style? style)
    {
        return new Hyperlink(new Run(text)) { Command = command, Style = style };
    }
}
