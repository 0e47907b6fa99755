/*
 * A dismissible banner whose own CloseButtonCommand collapses it, then runs whatever CloseCommand
 * the owner bound. CloseCommand defaults to SimpleCommand.Empty, so a banner with nothing bound
 * still closes. The close button's automation id is built from the banner's own automation id.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using DeepL.ViewModels.Helper;

namespace DeepL.Views.Ui.Controls;

public class TabPromotionBanner : ContentControl
{
    public static readonly DependencyProperty CloseCommandProperty =
        DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(TabPromotionBanner),
            new PropertyMetadata(SimpleCommand.Empty));

    public static readonly DependencyProperty CloseButtonStyleProperty =
        DependencyProperty.Register("CloseButtonStyle", typeof(Style), typeof(TabPromotionBanner),
            new PropertyMetadata(null));

    public ICommand CloseCommand
    {
        get => (ICommand)GetValue(CloseCommandProperty);
        set => SetValue(CloseCommandProperty, value);
    }

    public Style CloseButtonStyle
    {
        get => (Style)GetValue(CloseButtonStyleProperty);
        set => SetValue(CloseButtonStyleProperty, value);
    }

    public ICommand CloseButtonCommand { get; }
    public string CloseButtonAutomationId
    {
        get
        {
            // For example, a banner with AutomationId "Promo" gives "Promo_CloseButton", while a
            // blank or whitespace id gives an empty string rather than a bare suffix.
            if (!string.IsNullOrWhiteSpace(AutomationProperties.GetAutomationId(this)))
            {
                return AutomationProperties.GetAutomationId(this) + "_CloseButton";
            }

            return string.Empty;
        }
    }

    public TabPromotionBanner()
    {
        CloseButtonCommand = new SimpleCommand(() =>
        {
            // Collapsing first means the banner is hidden even if the bound command throws.
            Visibility = Visibility.Collapsed;
            CloseCommand.Execute(null);
        });
    }

    protected override AutomationPeer OnCreateAutomationPeer()
    {
        return new GenericAutomationPeer(this);
    }
}
