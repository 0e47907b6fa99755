using System.Globalization;
using DeepL.Models.Tooling.Features;

namespace DeepL.Models.Write;

/// <summary>
/// The language is not one the write backend rewrites.
/// </summary>
[Serializable]
public class WriteLanguageNotSupportedException(CultureInfo language)
    : ToolingException($"Rewriting is not supported for {language.Name}.")
{
}
