/*
 * Declares the window's size, position, state, tab, overlay and flags as settable properties;
 * because it extends INotifyPropertyChanged, a view can bind to them both ways, while restores
 * come as a separate stream.
 */
using System;
using System.ComponentModel;
using System.Reactive;

namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// The main window's geometry, state, selected tab and overlay, saved and restored between runs.
    /// </summary>
    public interface IMainWindowStateViewModel : INotifyPropertyChanged
    {
        Double Width { get; set; }

        Double Height { get; set; }

        Double Left { get; set; }

        Double Top { get; set; }

        /// <summary>
        /// Get-only, unlike Width and Height: callers read the minimum size but cannot set it.
        /// </summary>
        Double MinWindowWidth { get; }

        Double MinWindowHeight { get; }

        WindowStateViewModel WindowState { get; set; }

        MainWindowTab SelectedTab { get; set; }

        MainWindowOverlay SelectedOverlay { get; set; }

        /// <summary>
        /// Emits Unit, so subscribers learn only that a restore happened; they read the new state
        /// from the properties.
        /// </summary>
        IObservable<Unit> ObserveWindowRestore { get; }

        Boolean IsVisible { get; set; }

        Boolean IsActive { get; set; }

        Boolean IsFocused { get; set; }

        Boolean IsBootingUp { get; set; }

        Boolean CanPublishStatistics { get; set; }

        void SaveWindowPosition();

        void PublishTabSwitchAsStatistic(MainWindowTab toTab);

        void PublishVoiceTabShownStatistic();
    }
}
