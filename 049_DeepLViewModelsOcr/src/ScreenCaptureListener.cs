/*
 * Maintains a single-key shortcut that opens the screen capture view, based on the user's
 * preferences. The shortcut is torn down and rebuilt each time the screen capture settings change.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Clipboard;
using DeepL.ViewModels.Ocr.Display;

namespace DeepL.ViewModels.Ocr;

internal class ScreenCaptureListener : IScreenCaptureListener
{
    public ScreenCaptureListener(
        ITrackShortcutFactory trackShortcutFactory,
        IUserPreferencesHandling userPreferencesHandling,
        IDisplayScreenCaptureView displayScreenCaptureView,
        CompositeDisposable compositeDisposable)
    {
        // Assigning a new Disposable to the SerialDisposable disposes the previous one, so at most
        // one shortcut is tracked at a time.
        var currentTracking = new SerialDisposable().DisposeLaterBy(compositeDisposable);
        userPreferencesHandling
            .ObserveScreenCaptureChanges
            .Prepend(Unit.Default)
            .Subscribe(x =>
            {
                if (userPreferencesHandling.IsScreenCaptureEnabled.Not())
                {
                    // When capture is disabled, swapping in an empty disposable tears down the
                    // previous shortcut.
                    currentTracking.Disposable = Disposable.Empty;
                    return;
                }

                var nCompositeDisposable = new CompositeDisposable();
                var shortcut = trackShortcutFactory.CreateSingleKeyTrackShortcut(userPreferencesHandling.ScreenCaptureKey).DisposeLaterBy(nCompositeDisposable);
                // The trigger subscription below joins the same composite, so the next settings
                // change disposes the shortcut and its subscription together.
                currentTracking.Disposable = nCompositeDisposable;
                shortcut
                    .ObserveShortcutTriggering
                    .Subscribe(_ => displayScreenCaptureView.Show())
                    .DisposeLaterBy(nCompositeDisposable);
            })
            .DisposeLaterBy(compositeDisposable);
    }
}
