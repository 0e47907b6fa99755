/*
 * Handles the translate-text shortcut by filtering and throttling clipboard captures, running
 * usage, blacklist and empty-text checks, then routing the text to either the contextual popup or
 * the main window translator. A single subscription, built in the constructor and owned by
 * compositeDisposable, carries each capture through these steps in order, and Dispose ends it.
 * Opening statistics and a separate quick-translate statistic are published along the way. For the
 * main-window route, a one-shot subscription to window activation can later show a "text too long"
 * notification. SendShortcutTriggeredStatistic supplies the shortcut-specific statistic to the
 * base observer.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DeepL.Models.Browser;
using DeepL.Models.Translator;
using DeepL.Models.FeatureUsageHistory;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities;
using DeepL.Utilities.Blacklist;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Clipboard;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Notifications;
using DeepL.ViewModels.Oidc;
using DeepL.ViewModels.TranslationHistory;
using DeepL.ViewModels.Translator;
using DeepL.ViewModels.Translator.Bridge;
using MrMeeseeks.ResXToViewModelGenerator;
using Notification = DeepL.ViewModels.Notifications.Notification;

namespace DeepL.ViewModels.MainWindow;

// Transforms text from shortcuts and opens the main window or the contextual popup to display the request
internal sealed class TranslatorShortcutObserver : AbstractShortcutObserver, IContainerInstance, IDisposable
{
    private readonly IEventPublisher                                                  eventPublisher;
    private readonly IShortcutPreferencesHandling                                     shortcutPreferencesHandling;
    /// <summary>
    /// Default character limit for quick translate with pro access; a positive developer option
    /// replaces it only while the hidden menu is available.
    /// </summary>
    private const    int                                                              proUserQuickTranslateMaxTextLength = 10000;
    /// <summary>
    /// Owns the clipboard subscription made in the constructor so that Dispose can end it.
    /// </summary>
    private readonly CompositeDisposable                                              compositeDisposable                = new();
    
    public TranslatorShortcutObserver(
        ICurrentTextsViewModel currentTextsViewModel,
        ITranslatorShortcutListener translatorShortcutListener,
        Func<ShortcutText, ITextTransformationRequest> translationRequestFactory,
        IProcessBlacklistHandling processBlacklistHandling,
        IOidcBusyIndicator oidcBusyIndicator,
        ITranslationHistoryViewModel translationHistoryViewModel,
        ITextTranslatorViewModel textTranslatorViewModel,
        IDisplayMainWindow displayMainWindow,
        IEventPublisher eventPublisher,
        ITranslationRequestHandler translationRequestHandler,
        IDisplayContextualPopup displayContextualPopup,
        ICurrentUserFeatures currentUserFeatures,
        IMainWindowActivationObserver mainWindowActivationObserver,
        IInstancePreferencesHandling instancePreferencesHandling,
        ILogger logger,
        DeepL.ViewModels.B2B.BlockUsage.IB2BAppUsageSpecification b2BFreeUsageSpecification,
        IShortcutPreferencesHandling shortcutPreferencesHandling,
        HiddenMenu.Display.IHiddenMenuAvailable hiddenMenuAvailable,
        IReadDeveloperOptions readDeveloperOptions,
        Assistant.Display.ICurrentAssistantLocation currentAssistantLocation,
        ITranslatorShortcutUsageSpecification translatorShortcutUsageSpecification,
        IFeatureUsageHistory featureUsageHistory
        ) : base(processBlacklistHandling, logger, translationHistoryViewModel, displayMainWindow, oidcBusyIndicator, b2BFreeUsageSpecification, eventPublisher)
    {
        this.eventPublisher = eventPublisher;
        this.shortcutPreferencesHandling = shortcutPreferencesHandling;
        // The pipeline lives for the whole lifetime of this object; SelectMany starts each request
        // without waiting for the previous one to finish, so the throttle is what limits overlap.
        translatorShortcutListener
            .ObserveClipboardTexts
            .ThrottleFirst(TimeSpan.FromMilliseconds(500)) // allows 2 shortcut triggers per second at most
            .Where(shortcutText => shortcutText.ClipboardContent.IsEmpty || shortcutText.ClipboardContent.HasContentOfType(ClipboardContentType.Text))
            .SelectMany(async shortcutText =>
            {

                var translationRequest = translationRequestFactory(shortcutText);
                var textLength = shortcutText.ClipboardContent.Text.Length;
                var clipboardFormats = shortcutText.ClipboardContent.GetAvailableContentTypes();

                logger.Info($"Translation request triggered [process = {translationRequest.ProcessInfo.DisplayName}, processid = {shortcutText.SourceProcessId}, text length = {textLength}, clipboard formats = {clipboardFormats}]");
                
                // Usage is recorded before the permission and blacklist checks, so aborted
                // triggers are counted too.
                featureUsageHistory.RecordUsage(Features.QuickTranslate);

                if (!translatorShortcutUsageSpecification.IsAllowed())
                {
                    return Unit.Default;
                }
                // The base class decides whether the source process blocks the shortcut; it also
                // publishes the triggered statistic through the override below.
                if (ShouldAbortShortcut(translationRequest.ProcessInfo))
                {
                    return Unit.Default;
                }

                // An empty capture never reaches the translation handler: depending on a
                // preference it either signals the translator view model or does nothing.
                if (shortcutText.ClipboardContent.IsEmpty)
                {
                    logger.Info("Shortcut text is empty");
                    if (!instancePreferencesHandling.ShouldIgnoreEmptyShortcut)
                    {
                        logger.Info("Empty shortcut opens main window");
                        textTranslatorViewModel.SignalShortcutCalledWithEmptyText();
                        PublishOpenedStatistic(OpenMode.EmptyShortcut, null);
                    }

                    return Unit.Default;
                }

                // Example: with the hidden menu available and the developer option set to 500, a
                // 600-character text counts as too long; with the option at 0 the limit stays
                // 10000.
                var maxCharacterCountForQuickTranslateProUsers = hiddenMenuAvailable.IsHiddenMenuAvailable && readDeveloperOptions.QuickTranslateProMaxCharacterCount > 0
                    ? readDeveloperOptions.QuickTranslateProMaxCharacterCount
                    : proUserQuickTranslateMaxTextLength;
                // Only users with pro access to the translator product can be flagged; for other
                // users this is always false and the text goes on regardless of length.
                var isTextTooLongForProUsersForQuickTranslate = currentUserFeatures.UserFeatures.IsUsingProAccessForProduct(UserProduct.OneSubscriptionTranslator)
                    && translationRequest.TextToTransform.Length > maxCharacterCountForQuickTranslateProUsers;
                // Mini mode maps to MiniShortcut, or to the bigger-subscription mode when the text
                // is too long; with mini mode off it is always Hotkey, whatever the length.
                PublishOpenedStatistic(instancePreferencesHandling.UseMiniDeepLOnShortcut switch
                {
                    true when isTextTooLongForProUsersForQuickTranslate => OpenMode.ShortcutWithNotificationForBiggerSubscription,
                    true => OpenMode.MiniShortcut,
                    false => OpenMode.Hotkey
                }, translationRequest.ProcessInfo);
                // This statistic is published whenever the text is too long, even when mini mode
                // is off.
                if (isTextTooLongForProUsersForQuickTranslate)
                {
                    logger.Info("Shortcut text is too long for pro user");
                    eventPublisher.Publish(new MiniDeepLQuickTranslateStatistic(MiniDeepLQuickTranslateStatistic.Action.ExceedsMaxChars, translationRequest.TextToTransform.Length));
                }
                // The popup is used only in mini mode with text within the limit; this branch
                // returns early, so the translation handler below is not called.
                if (instancePreferencesHandling.UseMiniDeepLOnShortcut && !isTextTooLongForProUsersForQuickTranslate)
                {
                    logger.Info("Showing contextual popup for translation request");
                    displayContextualPopup.Show(new()
                    {
                        SourceText = translationRequest.TextToTransform,
                        SourceProcessId = translationRequest.SourceProcessId,
                        SourceAppName = translationRequest.ProcessInfo.DisplayName ?? string.Empty,
                        SourceApplicationWindowHandle = translationRequest.ActiveWindowHandle,
                        Page = DeepL.Models.ContextualPopup.ContextualPopupPageIdentifier.Translator,
                        OpenType = ContextualPopupOpenType.Shortcut,
                        X = currentAssistantLocation.IsVisible ? (int?)currentAssistantLocation.X : null,
                        Y = currentAssistantLocation.IsVisible ? (int?)currentAssistantLocation.Y : null,
                        IsScreenCoordinates = currentAssistantLocation.IsVisible,
                        ClipboardFormattedTexts = translationRequest.ClipboardFormattedTexts,
                    });
                    return Unit.Default;
                }
                else
                {
                    logger.Info("Showing main window for for translation request");
                    // Waits for the next activation of the main window and fires at most once. It
                    // shows the notification only when mini mode, read again at that moment, is on
                    // and this text was too long, which explains why the popup was not used.
                    mainWindowActivationObserver
                        .ObserveMainWindowActivation
                        .Where(active => active)
                        .Where(_ => instancePreferencesHandling.UseMiniDeepLOnShortcut && isTextTooLongForProUsersForQuickTranslate)
                        .Take(1)
                        .Subscribe(_ => eventPublisher.Publish(new Notification(currentTextsViewModel.CurrentTexts.quickTranslate_textTooLong)));
                }
                // Every non-empty capture that reaches this point, whether too long or sent there
                // because mini mode is off, is handed to the translation handler as a main-window
                // request.
                await translationRequestHandler.HandleRequestAsync(translationRequest, TranslateRequestSource.MainWindow);
                return Unit.Default;
            })
            .Subscribe()
            .DisposeLaterBy(compositeDisposable);
    }

    /// <summary>
    /// Reports the shortcut as blacklisted whenever the result is anything other than Whitelisted;
    /// the last flag is true when the custom translate-text key is not enabled.
    /// </summary>
    protected override void SendShortcutTriggeredStatistic(ProcessInfo processInfo, ProcessBlacklistResult isBlacklisted)
    {
        eventPublisher.Publish(new ShortcutTriggeredStatistic(ShortcutTriggeredStatistic.Usage.Translator, processInfo.DisplayName ?? string.Empty, isBlacklisted != ProcessBlacklistResult.Whitelisted, !shortcutPreferencesHandling.IsCustomTranslateTextKeyEnabled));
    }

    public void Dispose()
    {
        compositeDisposable.Dispose();
    }
}
