using System.Collections.Generic;

namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// Takes files dropped onto the main window (e.g. onto the translator page) for document
/// translation.
/// </summary>
public interface IFileDropAcceptor
{
    /// <summary>The dragged paths that can be dropped: files, not folders.</summary>
    IEnumerable<string> SelectFilesToAccept(IEnumerable<string> files);

    void AcceptDrop(string[] files);
}
