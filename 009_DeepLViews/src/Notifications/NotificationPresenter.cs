using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using DeepL.Utilities.Events;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Notifications;
using DeepL.Views.Ui.Controls;

namespace DeepL.Views.Notifications;

/// <summary>
/// Shows the notifications published while it is loaded, newest last and at most
/// MaxVisibleNotificationsCount of them (the oldest goes first), each in a notification bar. Each
/// leaves after its lifetime or when its bar is closed.
/// </summary>
public class NotificationPresenter : ItemsControl
{
    private readonly IHaveMainScheduler haveMainScheduler;

    public NotificationPresenter(IEventObserver eventObserver, IHaveMainScheduler haveMainScheduler)
    {
        this.haveMainScheduler = haveMainScheduler;
        IDisposable? subscription = null;
        Loaded += (_, _) => subscription ??= eventObserver.Observe<Notification>()
                                                          .ObserveOn(haveMainScheduler.MainScheduler)
                                                          .Subscribe(Show);
        Unloaded += (_, _) =>
        {
            subscription?.Dispose();
            subscription = null;
        };
    }

    public int MaxVisibleNotificationsCount { get; set; } = 3;

    private void Show(Notification notification)
    {
        var panel = new DockPanel();
        if (notification.ActionText is not null)
        {
            var actionButton = new Button { Content = notification.ActionText, Command = notification.Action };
            DockPanel.SetDock(actionButton, Dock.Right);
            panel.Children.Add(actionButton);
        }
        panel.Children.Add(new TextBlock { Text = notification.Message, TextWrapping = TextWrapping.Wrap });

        // Each notification is a notification bar; its close button collapses it, and it leaves the list.
        var bar = new NotificationBar { Visibility = Visibility.Collapsed };
        bar.Show(panel, canUserDismiss: true);
        bar.IsVisibleChanged += (_, _) =>
        {
            if (bar.Visibility != Visibility.Visible)
            {
                Items.Remove(bar);
            }
        };

        Items.Add(bar);
        while (Items.Count > MaxVisibleNotificationsCount)
        {
            Items.RemoveAt(0);
        }

        if (notification.Lifetime is { } lifetime)
        {
            Observable.Timer(lifetime, haveMainScheduler.MainScheduler).Subscribe(_ => Items.Remove(bar));
        }
    }
}
