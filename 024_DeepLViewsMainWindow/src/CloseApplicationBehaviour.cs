using System.Reactive;
using System.Reactive.Linq;
using DeepL.Utilities.DI;

namespace DeepL.Views.MainWindow;

/// <summary>
/// Nothing in this version asks the main window to close itself this way (the menu's quit goes through
/// the close dialog), so no request ever comes.
/// </summary>
internal sealed class CloseApplicationBehaviour : ICloseApplicationBehaviour, IContainerInstance
{
    public IObservable<Unit> ObserveWindowClose => Observable.Never<Unit>();
}
