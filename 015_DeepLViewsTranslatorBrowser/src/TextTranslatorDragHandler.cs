/*
 * Hands files dragged over a CefSharp browser view to a file-drop acceptor, but only while the
 * document translation view is in its modal state. OnDragEnter asks the acceptor, on the main
 * scheduler, which of the dragged paths it takes. WaitForDrop then polls the mouse buttons on a
 * worker task until the button is released. At that point DoDrop runs back on the main scheduler
 * and passes the files on only if the cursor lies within the window's bounds. The waitingForDrop
 * flag stops a new poll loop from starting while one is running.
 */
using CefSharp;
using CefSharp.Enums;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.MainWindow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace DeepL.Views.Translator.Browser
{
    public class TextTranslatorDragHandler : IDragHandler
    {
        private static readonly int dropCheckIntervalMillis = 100;
        /// <summary>
        /// 100 * 200 = 20000, so the loop makes at most 200 checks, about 20 seconds; if the button
        /// is still held after that, nothing is dropped.
        /// </summary>
        private static readonly int maxDropCheckMillis = dropCheckIntervalMillis * 200;

        private static readonly MouseButtons dragMouseButton = MouseButtons.Left;

        private readonly Window window;
        private readonly IFileDropAcceptor fileDropAcceptor;
        private readonly ILogger logger;
        private readonly IHaveMainScheduler haveMainScheduler;
        private readonly IDocTransMigrationViewModel docTransMigrationViewModel;

        private bool waitingForDrop;

        public TextTranslatorDragHandler(Window window, IFileDropAcceptor fileDropAcceptor, IHaveMainScheduler haveMainScheduler, IDocTransMigrationViewModel docTransMigrationViewModel, ILogger logger)
        {
            this.haveMainScheduler = haveMainScheduler;
            this.window = window;
            this.fileDropAcceptor = fileDropAcceptor;
            this.logger = logger;
            this.docTransMigrationViewModel = docTransMigrationViewModel;
        }

        public bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData,
            DragOperationsMask mask)
        {
            // Returning false leaves the drag to CEF's default handling.
            if (docTransMigrationViewModel.ViewType != DocumentTranslationViewType.DocumentModal)
            {
                return false;
            }

            var files = dragData.FilePaths;

            Scheduler.Schedule(haveMainScheduler.MainScheduler,
                () =>
                {
                    var filesToAccept = fileDropAcceptor.SelectFilesToAccept(files).ToArray();
                    if (filesToAccept.Any())
                    {
                        WaitForDrop(filesToAccept);
                    }
                });

            // Returning true cancels CEF's own drag handling, even when the acceptor later takes
            // none of the files.
            return true;
        }

        private void WaitForDrop(string[] files)
        {
            Task.Run(async () =>
                {
                    // WPF drag'n'drop works by blocking on the
                    // main thread until the drop operation is finished.
                    // So CEF's drop-event would be triggered after the drag operation was
                    // finished - too late for us. So we wait until the drop, then call accept.
                    if (waitingForDrop || Control.MouseButtons != dragMouseButton)
                    {
                        // This also skips when the button was already released before the
                        // scheduled work ran, or when another button is held together with the
                        // left one.
                        return;
                    }

                    try
                    {
                        waitingForDrop = true;

                        for (var i = 0; i < maxDropCheckMillis; i += dropCheckIntervalMillis)
                        {
                            // Release is detected when no button is pressed at all.
                            if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.None)
                            {
                                // DoDrop reads WPF window properties, so it is sent back to the
                                // main scheduler.
                                Scheduler.Schedule(haveMainScheduler.MainScheduler, () => DoDrop(files));
                                return;
                            }

                            await Task.Delay(dropCheckIntervalMillis);
                        }
                    }
                    catch (Exception exception)
                    {
                        logger.Error("Could not drop files: {Exception}", exception);
                    }
                    finally
                    {
                        // This also runs after the return on release, so a later drag can start a
                        // new poll.
                        waitingForDrop = false;
                    }
                });
        }

        private void DoDrop(string[] files)
        {
            if (IsMouseInsideWindowOfWebView())
            {
                fileDropAcceptor.AcceptDrop(files);
            }
        }

        private bool IsMouseInsideWindowOfWebView()
        {
            var mousePosition = System.Windows.Forms.Control.MousePosition;

            var presenter = PresentationSource.FromVisual(window);
            // Without a presentation source, for example before the window is shown, the drop is
            // refused.
            if (presenter?.CompositionTarget is { } compositionTarget)
            {
                var toDeviceTransform = compositionTarget.TransformToDevice;

                // DesiredSize and Left/Top are in device-independent units and MousePosition is in
                // screen pixels. At 150% scaling, a Left of 100 becomes 150 pixels here.
                var size = (System.Windows.Size)toDeviceTransform.Transform((System.Windows.Vector)window.DesiredSize);
                var position = toDeviceTransform.Transform(new System.Windows.Point(window.Left, window.Top));
                var x = position.X;
                var y = position.Y;

                // Points on the edges count as inside.
                return mousePosition.X >= x && mousePosition.X <= x + size.Width &&
                       mousePosition.Y >= y && mousePosition.Y <= y + size.Height;
            }

            return false;
        }

        /// <summary>
        /// Draggable region changes are ignored.
        /// </summary>
        public void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame,
            IList<DraggableRegion> regions)
        {
        }
    }
}
