using System.Globalization;
using DeepL.Models.Write;

namespace DeepL.Models.Tooling.Features;

/// <summary>
/// A backend that rewrites text; the language lists say which languages and styles it takes.
/// </summary>
public interface IWriteRequester
{
    CultureInfo[] SupportedWriteLanguages { get; }
    CultureInfo[] SupportedWriteLanguagesWithStyles { get; }

    Task<RewriteResponse> RewriteTextAsync(string text, CultureInfo language, WriteStyle writeStyle = WriteStyle.None, CancellationToken cancellationToken = default);
}
