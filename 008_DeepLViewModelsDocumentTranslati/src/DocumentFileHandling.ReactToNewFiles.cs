using DeepL.ViewModels.Messages;

namespace DeepL.ViewModels.DocumentTranslation;

public sealed partial class DocumentFileHandling
{
    /// <summary>
    /// Keeps the files of a type the current plan translates, lets the user decide about the ones
    /// too large for it, and sends the rest to the document page. Nothing is sent when no file is
    /// left.
    /// </summary>
    private void ReactToNewFiles(string[] filepaths)
    {
        var allowedFiles = filepaths.Where(IsFileExtensionAllowed).ToList();
        if (allowedFiles.Count == 0)
        {
            return;
        }

        var (_, filesToTranslate) = CheckForTooBigFiles(allowedFiles, currentUser.User);
        if (filesToTranslate.Count == 0)
        {
            return;
        }

        events.Publish(new DocumentTranslateFile(filesToTranslate.ToArray()));
    }
}
