/*
 * A content control that shows one piece of content at a fixed height until it is collapsed,
 * either by its Close command or by other code. Show only fills and opens a collapsed bar, so a
 * second call while it is visible is ignored and the first content stays.
 */
using System.Windows;
using System.Windows.Controls;
using DeepL.ViewModels.Helper;

namespace DeepL.Views.Ui.Controls;

public class NotificationBar : ContentControl
{
    private const double notificationBarDefaultHeight = 50;

    public static readonly DependencyProperty IsCloseButtonVisibleProperty =
        DependencyProperty.Register("IsCloseButtonVisible", typeof(bool), typeof(NotificationBar),
            new PropertyMetadata(true));

    public NotificationBar()
    {
        Template = FindResource("NotificationBarTemplate") as ControlTemplate;

        // The command is offered only while the bar is visible, and CloseExecute checks again, so
        // running it on a collapsed bar does nothing.
        Close = new SimpleCommand(CloseExecute, () => Visibility == Visibility.Visible);
    }

    public bool IsCloseButtonVisible
    {
        get => (bool)GetValue(IsCloseButtonVisibleProperty);
        set => SetValue(IsCloseButtonVisibleProperty, value);
    }

    public SimpleCommand Close { get; }

    private void CloseExecute()
    {
        if (Visibility == Visibility.Visible)
        {
            Visibility = Visibility.Collapsed;
        }
    }

    public void Show(FrameworkElement content, bool canUserDismiss)
    {
        // If we are already open do nothing.
        if (Visibility == Visibility.Visible)
        {
            return;
        }

        Content = content;
        IsCloseButtonVisible = canUserDismiss;
        // Height is reset on each Show, replacing any height set while the bar was hidden.
        Height = notificationBarDefaultHeight;
        Visibility = Visibility.Visible;
    }
}
