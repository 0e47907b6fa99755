/*
 * Contract for the document translation page. It exposes a read-only observable list of documents,
 * account and banner flags, the translate button text and a loading state. Commands cover
 * translating and acting on a single document: open, cancel, retry and remove.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace DeepL.ViewModels.DocumentTranslation;

public interface IDocumentTranslateViewModel : INotifyPropertyChanged
{
    bool IsProAccount { get; }
    ReadOnlyObservableCollection<IDocumentViewModel> Documents { get; }
    int TryDeepLProDays { get; }
    bool ShowTranslatedDocumentsTitle { get; }
    bool ShowTryProBanner { get; }
    string TranslateButtonText { get; }

    ICommand TryDeepLProCommand { get; }
    ICommand OpenDocumentCommand { get; }
    ICommand CancelDocumentTranslationCommand { get; }
    ICommand RetryDocumentCommand { get; }
    ICommand RemoveDocumentCommand { get; }
    bool IsLoading { get; }
    ICommand TranslateCommand { get; }
}
