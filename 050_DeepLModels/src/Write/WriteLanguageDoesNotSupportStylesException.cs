using System.Globalization;
using DeepL.Models.Tooling.Features;

namespace DeepL.Models.Write;

/// <summary>
/// The language is rewritten only without a style.
/// </summary>
[Serializable]
public class WriteLanguageDoesNotSupportStylesException(CultureInfo language, WriteStyle writeStyle)
    : ToolingException($"The style {writeStyle} is not supported for {language.Name}.")
{
}
