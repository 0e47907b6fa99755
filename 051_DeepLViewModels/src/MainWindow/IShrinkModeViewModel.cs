using System.ComponentModel;

namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// Whether the main window is so narrow that the document page stacks its controls instead of
/// shrinking them further.
/// </summary>
public interface IShrinkModeViewModel : INotifyPropertyChanged
{
    bool IsShrinkLessMode { get; }
}
