/*
 * Code-behind for an overlay that shows formality information to free users, with the formalities
 * view model as its DataContext. On the first Loaded event only, it fills the info text block from
 * the current texts, where `ReplacePlaceholderWithBoldText` receives the pro-user text as its
 * second argument. It also starts listening for Escape on the hosting window. The overlay can be
 * closed with Escape or by clicking the grayed-out area. Both paths end in the view model's
 * `HideFormalityForFreeOverlayCommand`.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using DeepL.ViewModels.DocumentTranslation.Formality;
using DeepL.Views.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.DocumentTranslation.Formality;

public partial class DocumentFormalityForFreeOverlay
{
    private readonly IFormalitiesViewModel formalitiesViewModel;

    public DocumentFormalityForFreeOverlay(
        IFormalitiesViewModel formalitiesViewModel,
        ICurrentTextsViewModel currentTextsViewModel)
    {
        this.formalitiesViewModel = formalitiesViewModel;
        InitializeComponent();
        DataContext = formalitiesViewModel;
        // `Take(1)` makes the setup run once even if the control is loaded again, so Escape
        // handlers are not stacked.
        Observable
            .FromEventPattern<RoutedEventArgs>(this, nameof(Loaded))
            .Take(1)
            .Subscribe(_ =>
            {
                FormalityForFreeUsersInfoTextBlock.ReplacePlaceholderWithBoldText(
                    currentTextsViewModel.CurrentTexts.doctrans_formality_for_free_info_text,
                    currentTextsViewModel.CurrentTexts.doctrans_formality_for_free_info_text_proUser
                );
                // With no hosting window, Escape handling is simply not set up.
                if (Window.GetWindow(this) is { } window)
                {
                    // Escape is ignored unless the view model reports the overlay as open. The
                    // subscription is handed to `DisposeLaterByWindowClose` with this control.
                    Observable
                        .FromEventPattern<KeyEventArgs>(window, nameof(KeyDown))
                        .Where(e => e.EventArgs.Key == Key.Escape)
                        .Where(_ => formalitiesViewModel.IsFormalityForFreeOverlayOpen)
                        .Subscribe(_ =>
                        {
                            CloseFormalityForFreeOverlay();
                        })
                        .DisposeLaterByWindowClose(this);
                }
            });
    }

    private void GrayoutArea_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        CloseFormalityForFreeOverlay();
    }

    private void CloseFormalityForFreeOverlay()
    {
        formalitiesViewModel?.HideFormalityForFreeOverlayCommand.Execute(null);
    }
}
