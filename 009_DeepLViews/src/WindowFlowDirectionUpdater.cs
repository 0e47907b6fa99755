/*
 * Keeps each window's FlowDirection in step with the UI language. A class handler on Window's
 * Loaded event schedules work on the main scheduler. That work sets the direction from the current
 * culture, then follows changes to the current texts until the window unloads.
 * RegisterEventHandler has to run before windows load for them to be covered.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using DeepL.Utilities.Culture;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views;

internal sealed class WindowFlowDirectionUpdater: IWindowFlowDirectionUpdater, IContainerInstance
{
    private readonly ILogger              logger;
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    private readonly ICurrentCultureInfo currentCultureInfo;
    private readonly Lazy<IHaveMainScheduler> haveMainScheduler;

    public WindowFlowDirectionUpdater(
        ICurrentTextsViewModel      currentTextsViewModel,
        ICurrentCultureInfo currentCultureInfo,
        Lazy<IHaveMainScheduler>                     haveMainScheduler,
        ILogger                                      logger)
    {
        this.currentTextsViewModel = currentTextsViewModel;
        this.currentCultureInfo = currentCultureInfo;
        this.logger                  = logger;
        this.haveMainScheduler       = haveMainScheduler;
    }
    
    public void RegisterEventHandler()
    {
        try
        {
            // A class handler applies to every Window instance, so one registration covers all
            // windows.
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(
                                                  this.OnWindowLoaded));
        }
        catch (Exception exception)
        {
            this.logger.Warning("Could not register class handler for windows loaded event: {Exception}", exception);
        }
    }
    
    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is Window loadedWindow)
        {
            // Deferred to the main scheduler instead of running inline; the Lazy scheduler is
            // resolved on the first window load.
            this.haveMainScheduler.Value.MainScheduler.Schedule(() =>
            {
                UpdateFlowDirection(loadedWindow, this.currentCultureInfo.CurrentCulture);
                // Later updates take the culture from CurrentOption rather than
                // currentCultureInfo, and run on every CurrentTexts change.
                var subscription = this.currentTextsViewModel.ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts))
                                          .Subscribe(_ => UpdateFlowDirection(loadedWindow, this.currentTextsViewModel.CurrentOption.CultureInfo));
                // Take(1) disposes the text subscription at the first Unloaded. A window that
                // loads again gets a new subscription from its next Loaded event.
                Observable.FromEventPattern<RoutedEventArgs>(loadedWindow, nameof(FrameworkElement.Unloaded))
                          .Take(1)
                          .Subscribe(_ => subscription.Dispose());
            });
        }
    }

    /// <summary>
    /// A culture whose TextInfo.IsRightToLeft is true, such as Arabic, gives RightToLeft; English
    /// gives LeftToRight.
    /// </summary>
    private static void UpdateFlowDirection(FrameworkElement window, System.Globalization.CultureInfo cultureInfo) => window.FlowDirection = cultureInfo.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
}
