using DeepL.ViewModels.Ocr;

namespace DeepL.Views.Ocr;

internal sealed class TrackShortcutFactory : ITrackShortcutFactory
{
    public ITrackShortcut CreateSingleKeyTrackShortcut(int virtualKey) => new SingleKeyTrackShortcut(virtualKey);
}
