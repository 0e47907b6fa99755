using System.Reactive;

namespace DeepL.Views.MainWindow;

/// <summary>
/// Asks the main window to close itself (it then hides unless the app is shutting down).
/// </summary>
public interface ICloseApplicationBehaviour
{
    IObservable<Unit> ObserveWindowClose { get; }
}
