/*
 * Watches the main window's selected tab and, for each change seen while the window is visible,
 * tells every app bridge the from and to tabs. When the new tab is History, it also has the
 * translation history view model publish its amount statistic. The previous tab is kept in a local
 * captured by the subscription, which is disposed with the observer.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Browser;
using DeepL.ViewModels.TranslationHistory;

namespace DeepL.ViewModels.MainWindow
{
    sealed class MainWindowTabSwitchObserver : IContainerInstance, IDisposable
    {
        private readonly CompositeDisposable compositeDisposable = new CompositeDisposable();

        public MainWindowTabSwitchObserver(IMainWindowStateViewModel mainWindowStateViewModel, ITranslationHistoryViewModel translationHistoryViewModel, IEnumerable<IAppBridge> bridges)
        {
            // Captured by the subscription and updated only after a reported switch. Changes made
            // while the window is hidden are not recorded. For example: visible on Translator,
            // hidden, switched to Write, shown, then switched to History is reported as Translator
            // to History.
            var currentSelectedTab = mainWindowStateViewModel.SelectedTab;

            mainWindowStateViewModel.ObserveProperty(nameof(IMainWindowStateViewModel.SelectedTab))
                .Where(_ => mainWindowStateViewModel.IsVisible)
                .Where(_ => currentSelectedTab != mainWindowStateViewModel.SelectedTab)
                .Subscribe(_ =>
                {
                    var selectedTabFrom = currentSelectedTab;
                    var selectedTabTo = mainWindowStateViewModel.SelectedTab;

                    var translatorSwitchedTabFrom = ConvertToTranslatorTabSwitchTab(selectedTabFrom);
                    var translatorSwitchedTabTo = ConvertToTranslatorTabSwitchTab(selectedTabTo);

                    // Each bridge receives the same pair in enumeration order. Each call is
                    // started inside the subscription callback.
                    foreach (var bridge in bridges)
                    {
                        bridge.TabSwitchedAsync(translatorSwitchedTabFrom, translatorSwitchedTabTo);
                    }

                    if (selectedTabTo == MainWindowTab.History)
                    {
                        translationHistoryViewModel.PublishTranslationHistoryAmountStatistic();
                    }

                    currentSelectedTab = selectedTabTo;
                }).DisposeLaterBy(compositeDisposable);
        }

        /// <summary>
        /// Voice and None have no mapping here and are sent as None.
        /// </summary>
        private static TranslatorTabSwitchTab ConvertToTranslatorTabSwitchTab(MainWindowTab mainWindowTab)
        {
            return mainWindowTab switch
            {
                MainWindowTab.Translator => TranslatorTabSwitchTab.Translator,
                MainWindowTab.DocTrans => TranslatorTabSwitchTab.DocumentTranslator,
                MainWindowTab.History => TranslatorTabSwitchTab.History,
                MainWindowTab.Write => TranslatorTabSwitchTab.Write,
                MainWindowTab.ImageTranslator => TranslatorTabSwitchTab.ImageTranslator,
                _ => TranslatorTabSwitchTab.None
            };
        }

        public void Dispose() => compositeDisposable.Dispose();
    }
}
