/*
 * Code-behind for the quick-translate popup window: it binds to the view model and maps Ctrl+C,
 * Ctrl+R, Space and Enter to view-model actions. The window closes when focus moves to an
 * unrelated window, on Escape, on either close button, or when the view model signals close. Every
 * close goes through TryClose, which cancels the running translation first and swallows any
 * exception. SuppressClose and the closing flag both block the lost-focus close. The localized
 * error texts are filled in once, on the first Loaded.
 */
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DeepL.Utilities;
using DeepL.Utilities.Constants;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.QuickTranslate;
using DeepL.Views.Helper;
using DeepL.Views.Notifications;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.QuickTranslate;

public partial class QuickTranslateView
{
    private readonly IQuickTranslateViewModel quickTranslateViewModel;
    private readonly ICurrentTextsViewModel currentTextsViewModel;

    /// <summary>
    /// Set by the Closing event, so a Deactivated raised while the window is closing does not start
    /// a second close.
    /// </summary>
    private bool isClosing;

    /// <summary>
    /// The display sets this while showing the nudge window, so that the nudge taking focus does
    /// not close this window.
    /// </summary>
    public bool SuppressClose { get; set; }

    public QuickTranslateView(
        IQuickTranslateViewModel quickTranslateViewModel,
        IHaveMainScheduler haveMainScheduler,
        IHaveBackgroundScheduler haveBackgroundScheduler,
        NotificationPresenter notificationPresenter,
        ICurrentActiveWindow currentActiveWindow,
        ICurrentTextsViewModel currentTextsViewModel,
        IMouseHelper mouseHelper)
    {
        CompositeDisposable subscriptions = [];

        this.quickTranslateViewModel = quickTranslateViewModel;
        this.currentTextsViewModel = currentTextsViewModel;
        DataContext = quickTranslateViewModel;

        Observable.FromEventPattern<RoutedEventArgs>(this, nameof(Loaded))
            .Take(1)
            .Subscribe(_ => UpdateTexts());

        Observable.FromEventPattern<EventArgs>(this, nameof(ContentRendered))
            .Take(1)
            .Subscribe(_ =>
            {
                this.ShiftWindowOntoNativeScreen();
                this.ActivateWindow();
            });

        // The Unloaded subscription is not itself in the composite; Take(1) ends it after it has
        // disposed the others.
        Observable.FromEventPattern<RoutedEventArgs>(this, nameof(Unloaded))
            .Take(1)
            .Subscribe(_ => subscriptions.Dispose());

        // Close the popup if this window does not have the focus anymore and we are not pasting the text into another application
        Observable.FromEventPattern<EventArgs>(this, nameof(Deactivated))
            .Where(_ => quickTranslateViewModel.QuickTranslateReplaceViewModel.QuickTranslationPasteState !=
                        QuickTranslationPasteState.Pasting)
            .Where(_ => quickTranslateViewModel.QuickTranslationState !=
                        QuickTranslationState.WaitingForAdditionalTranslation)
            .Where(_ => quickTranslateViewModel.QuickTranslationState !=
                        QuickTranslationState.RequestingAdditionalTranslation)
            .Where(_ => !SuppressClose)
            .Where(_ => !isClosing)
            .Delay(TimeSpan.FromMilliseconds(50),
                   haveBackgroundScheduler.BackgroundScheduler)
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Where(_ =>
            {
                // The earlier filters run at deactivation time, and only this check runs after the
                // 50 ms delay. Focus passing between this window and its nudge window therefore
                // does not close the popup, while any other active window closes it with the
                // WindowLostFocus reason.
                var window = currentActiveWindow.GetCurrentActiveWindow();
                return window is not QuickTranslateView && window is not QuickTranslateNudgeView;
            })
            .Subscribe(_ => TryClose(QuickTranslateCloseReason.WindowLostFocus)).DisposeLaterBy(subscriptions);

        Observable.FromEventPattern<CancelEventArgs>(this, nameof(Closing))
            .Subscribe(_ => this.isClosing = true).DisposeLaterBy(subscriptions);

        Observable.FromEventPattern<KeyEventArgs>(this, nameof(KeyDown))
            .Subscribe(HandleKeyDownEvent).DisposeLaterBy(subscriptions);

        // View-model close requests are moved onto the main scheduler before TryClose touches the
        // window.
        quickTranslateViewModel.ObserveClose
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => TryClose()).DisposeLaterBy(subscriptions);

        quickTranslateViewModel.QuickTranslateReplaceViewModel.ObserveFocus
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => ActivateWindow()).DisposeLaterBy(subscriptions);

        InitializeComponent();

        notificationPresenter.MaxVisibleNotificationsCount = 1;
        NotificationsPresenterPlaceholder.Content = notificationPresenter;

        // A position of exactly 0,0 counts as unset, and the window is then placed at the mouse
        // pointer. For example, WindowLeft 0 with WindowTop 120 keeps the saved position.
        if (quickTranslateViewModel is { WindowLeft: 0, WindowTop: 0 })
        {
            mouseHelper.MoveToMousePosition(this);
        }
    }

    public void ActivateWindow()
    {
        Activate();
        Focus();
    }

    /// <summary>
    /// Records why the window closed, then closes. The parameterless overload closes without
    /// sending a statistic and serves view-model close requests.
    /// </summary>
    private void TryClose(QuickTranslateCloseReason closeReason)
    {
        this.quickTranslateViewModel.SendCloseStatistic(closeReason);
        this.TryClose();
    }

    private void TryClose()
    {
        // Any exception from cancelling or closing is swallowed, so a failed close leaves the
        // window open without raising an error.
        try
        {
            this.quickTranslateViewModel.CancelTranslation();
            this.Close();
        }
        catch (Exception)
        {
            // ignore
        }
    }

    private void Popup_OnOpened(object sender, EventArgs e)
    {
        // Each opening of the popup resets its scroll viewer to the top.
        this.PopupScrollViewer.ScrollToTop();
    }

    private void CloseButton_OnClick(object sender, RoutedEventArgs e)
    {
        TryClose(QuickTranslateCloseReason.UserClickedCloseButton);
    }

    private void QuickTranslateView_OnMouseDown(object sender, MouseButtonEventArgs? e)
    {
        // Only a left-button press starts dragging, because DragMove requires the left button to
        // be down.
        if (e is { ChangedButton: MouseButton.Left, ButtonState: MouseButtonState.Pressed })
        {
            this.DragMove();
        }
    }

    private void HandleKeyDownEvent(EventPattern<KeyEventArgs> e)
    {
        switch (e.EventArgs.Key)
        {
            // Escape is the close shortcut.
            case Key.Escape:
                TryClose(QuickTranslateCloseReason.UserPressedCloseShortcut);
                break;
            case Key.C:
                // Ctrl+C copies only when the copy button is enabled and the language popup is
                // closed. The Ctrl state is read from the keyboard at the moment C goes down, so
                // either Ctrl key works.
                if (this.CopyButton.IsEnabled
                    && !this.TargetLanguagePopup.IsOpen
                    && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    this.quickTranslateViewModel.CopyToClipboardAsync(QuickTranslateTrigger.KeyboardShortcut);
                }

                break;
            case Key.R:
                // Ctrl+R follows the same rules, gated on the replace button.
                if (this.ReplaceButton.IsEnabled
                    && !this.TargetLanguagePopup.IsOpen
                    && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    this.quickTranslateViewModel.QuickTranslateReplaceViewModel.ReplaceSourceTextAsync(
                        QuickTranslateTrigger.KeyboardShortcut);
                }

                break;
            case Key.Space:
                // Space toggles the target-language popup. When it opens, focus goes to the popup
                // and then moves on to the next element.
                if (!this.TargetLanguagePopup.IsOpen)
                {
                    this.quickTranslateViewModel.OpenTargetLanguagePopup(QuickTranslateTrigger.KeyboardShortcut);
                    this.TargetLanguagePopup.Focus();
                    this.TargetLanguagePopup.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                else
                {
                    this.quickTranslateViewModel.CloseTargetLanguagePopup();
                }

                break;
            case Key.Enter:
                // Enter acts only when the open button is enabled and the language popup is
                // closed.
                if (this.OpenDeepLButton.IsEnabled && !this.TargetLanguagePopup.IsOpen)
                {
                    this.quickTranslateViewModel.OpenDeepLAppAsync(QuickTranslateTrigger.KeyboardShortcut);
                }

                break;
        }
    }

    private void CloseXButton_OnClick(object sender, RoutedEventArgs e)
    {
        TryClose(QuickTranslateCloseReason.UserClickedXButton);
    }

    private void TargetLanguageSelectionButton_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // The Right arrow on the language button jumps focus to the X button, and marking the
        // event handled stops the default arrow navigation.
        if (e.Key == Key.Right)
        {
            this.CloseXButton.Focus();
            e.Handled = true;
        }
    }

    private void UpdateTexts()
    {
        // Fills the placeholder in the text-too-long message with the maximum length and the
        // characters label, both in semibold.
        this.TextTooLongTextBlock.ReplacePlaceholderWithInline(
            currentTextsViewModel.CurrentTexts.quicktranslate_error_textTooLong,
            new Run(quickTranslateViewModel.MaxTextLength.ToString())
            {
                FontWeight = FontWeights.SemiBold,
            },
            new Run(currentTextsViewModel.CurrentTexts.quicktranslate_error_textTooLong_characters)
            {
                FontWeight = FontWeights.SemiBold,
            });

        this.TextTooLongPromotionAnonymousTextBlock.ReplacePlaceholderWithBoldText(
            currentTextsViewModel.CurrentTexts.quicktranslate_error_promotion_anonymous,
            currentTextsViewModel.CurrentTexts.quicktranslate_error_promotion_anonymous_bold);

        // Every {0} in the free-plan bold text is replaced by the trial day count before
        // insertion; with a count of 14, each {0} becomes 14.
        string tryProFreeDaysText = currentTextsViewModel.CurrentTexts.quicktranslate_error_promotion_free_bold.Replace("{0}", AppConstants.TryDeepLProDays.ToString());

        this.TextTooLongPromotionFreeTextBlock.ReplacePlaceholderWithBoldText(
            currentTextsViewModel.CurrentTexts.quicktranslate_error_promotion_free,
            tryProFreeDaysText);
    }
}
