/*
 * Code-behind for a formality picker with two bindable settings. The title is shown by default
 * (`ShowTitle` starts true). An optional `ParentPopup` is closed after any formality button click,
 * so a hosting popup dismisses itself once a choice is made.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DeepL.Views.DocumentTranslation.Formality;

public partial class DocumentFormalitySelection
{
    public static readonly DependencyProperty ShowTitleProperty = DependencyProperty.Register(
        nameof(ShowTitle),
        typeof(bool),
        typeof(DocumentFormalitySelection),
        new PropertyMetadata(true)
    );

    public static readonly DependencyProperty ParentPopupProperty = DependencyProperty.Register(
        nameof(ParentPopup),
        typeof(Popup),
        typeof(DocumentFormalitySelection),
        new PropertyMetadata(default(Popup))
    );

    public DocumentFormalitySelection()
    {
        InitializeComponent();
    }

    public bool ShowTitle
    {
        get { return (bool)GetValue(ShowTitleProperty); }
        set { SetValue(ShowTitleProperty, value); }
    }

    public Popup? ParentPopup
    {
        get { return (Popup?)GetValue(ParentPopupProperty); }
        set { SetValue(ParentPopupProperty, value); }
    }

    private void OnFormalityButtonClick(object sender, RoutedEventArgs e)
    {
        // `ParentPopup` stays null when the control is not placed in a popup, and then a click
        // closes nothing.
        if (ParentPopup is not null)
        {
            ParentPopup.IsOpen = false;
        }
    }
}
