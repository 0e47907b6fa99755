using System.Collections.Generic;
using DeepL.Models.ContextualPopup;

namespace DeepL.ViewModels.ContextualPopup.Display;

/// <summary>
/// What a contextual popup is opened with: the selected text, where it came from, the page, and
/// an optional position (null opens the popup at the mouse).
/// </summary>
public sealed record ContextualPopupRequest
{
    public string SourceText { get; init; } = string.Empty;

    public int SourceProcessId { get; init; }

    public string SourceAppName { get; init; } = string.Empty;

    public nint SourceApplicationWindowHandle { get; init; }

    public ContextualPopupPageIdentifier Page { get; init; }

    public ContextualPopupOpenType OpenType { get; init; }

    public int? X { get; init; }

    public int? Y { get; init; }

    public bool IsScreenCoordinates { get; init; }

    public IReadOnlyDictionary<string, string> ClipboardFormattedTexts { get; init; } = new Dictionary<string, string>();
}
