/*
 * Owns a notification-area icon that is built in the constructor and stays hidden until Show is
 * called. Its double click and its first menu entry both publish ShowWindow, while the second
 * entry shuts the app down through the lazily resolved shutdown service.
 */
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.TrayIcon;
using MrMeeseeks.ResXToViewModelGenerator;
using Forms = System.Windows.Forms;

namespace DeepL.Views.TrayIcon
{
    /// <summary>
    /// The notification-area icon: a double click shows the main window, its menu opens or closes
    /// the app.
    /// </summary>
    internal sealed class DisplayTrayIcon : IDisplayTrayIcon, IContainerInstance, IDisposable
    {
        private readonly Forms.NotifyIcon notifyIcon;

        public DisplayTrayIcon(IEventPublisher eventPublisher, Lazy<IShutdown> shutdown, ICurrentTextsViewModel currentTextsViewModel)
        {
            notifyIcon = new Forms.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = "DeepL",
                ContextMenuStrip = new Forms.ContextMenuStrip(),
            };
            notifyIcon.DoubleClick += (_, _) => eventPublisher.Publish(new ShowWindow());
            notifyIcon.ContextMenuStrip.Items.Add("DeepL", null, (_, _) => eventPublisher.Publish(new ShowWindow()));
            // The shutdown service is resolved only when this entry is clicked, since Lazy defers
            // creating it until Value is read.
            notifyIcon.ContextMenuStrip.Items.Add(currentTextsViewModel.CurrentTexts.closeDialog_quit, null, (_, _) => shutdown.Value.ShutdownApplication());
        }

        public void Show() => notifyIcon.Visible = true;

        public void Hide() => notifyIcon.Visible = false;

        /// <summary>
        /// Disposing the NotifyIcon also takes the icon out of the notification area.
        /// </summary>
        public void Dispose() => notifyIcon.Dispose();
    }
}
