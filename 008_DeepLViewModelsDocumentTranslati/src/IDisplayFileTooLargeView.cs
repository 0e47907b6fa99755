/*
 * Defines the answers a too-large-file dialog can give, and two ways to show it: a generic form
 * and a PDF form that also takes the login state.
 */
using System.Collections.Generic;

namespace DeepL.ViewModels.DocumentTranslation
{
    public enum FileTooLargeAnswer
    {
        Cancel,
        LearnMore,
        ExtractText
    }

    public interface IDisplayFileTooLargeView
    {
        FileTooLargeAnswer ShowGeneric(IEnumerable<string> tooBigFiles);
        FileTooLargeAnswer ShowPdf(bool isLoggedIn, IEnumerable<string> tooBigFiles);
    }
}
