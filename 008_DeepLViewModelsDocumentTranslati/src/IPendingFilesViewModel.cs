/*
 * Contract for files that were chosen but not yet translated. It offers an observable list, a
 * has-files flag, commands to choose or remove a file, and methods to add a file by name or remove
 * one.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace DeepL.ViewModels.DocumentTranslation;

public interface IPendingFilesViewModel : INotifyPropertyChanged
{
    bool HasPendingFiles { get; }
    ReadOnlyObservableCollection<PendingFileViewModel> PendingFiles { get; }
    ICommand RemovePendingFileCommand { get; }
    ICommand ChooseFileCommand { get; }

    void AddPendingFile(string filename);
    void RemovePendingFile(PendingFileViewModel pendingFileViewModel);
}
