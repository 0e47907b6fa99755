/*
 * Wires a nudge window to its view model and to a parent quick-translate window. Once content
 * renders, the view model is told the nudge was shown and records a statistic. The first close
 * signal from the view model closes the window on the main scheduler. The window tracks the parent
 * through FollowBelowWindow, using the two spacing offsets. Subscriptions collected in one
 * composite are disposed when the window unloads.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.QuickTranslate;
using DeepL.Views.Helper;

namespace DeepL.Views.QuickTranslate;

public partial class QuickTranslateNudgeView
{
    // Position of the quick translate nudge window
    // Move the window up 8 units
    private static readonly int parentWindowVerticalSpacing = -8;

    private static readonly int parentWindowHorizontalSpacing = 0;

    public QuickTranslateNudgeView(
        IQuickTranslateNudgeViewModel quickTranslateNudgeViewModel,
        QuickTranslateView parentWindow,
        IHaveMainScheduler haveMainScheduler)
    {
        CompositeDisposable subscriptions = [];
        DataContext = quickTranslateNudgeViewModel;

        Observable.FromEventPattern<EventArgs>(this, nameof(ContentRendered))
            .Subscribe(_ =>
            {
                quickTranslateNudgeViewModel.OnNudgeShown();
                quickTranslateNudgeViewModel.SendNudgeShownStatistic();
            })
            .DisposeLaterBy(subscriptions);

        Observable.FromEventPattern<RoutedEventArgs>(this, nameof(Unloaded))
            .Subscribe(_ => subscriptions.Dispose())
            .DisposeLaterBy(subscriptions);

        // This subscription is not added to the composite; Take(1) ends it after the first signal.
        quickTranslateNudgeViewModel.ObserveCloseSignals
            .Take(1)
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => this.TryClose());

        InitializeComponent();
        this.FollowBelowWindow(parentWindow, parentWindowHorizontalSpacing, parentWindowVerticalSpacing)
            .DisposeLaterBy(subscriptions);
    }
}
