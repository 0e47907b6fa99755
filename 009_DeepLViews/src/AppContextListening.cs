using System;
using System.Reactive.Linq;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Ipc;
using DeepL.ViewModels.Messages;

namespace DeepL.Views
{
    /// <summary>
    /// The app's IPC listener: each command line a later start forwards is turned into the app's
    /// messages on the main scheduler (close for a removal, else show the window and translate the
    /// file it names).
    /// </summary>
    internal partial class AppContext : IIpcListener
    {
        public void Initialize()
        {
            this.ipcFacade.GetExternalMessagesAs<InterProcessCallMessage>(this.haveBackgroundScheduler.BackgroundScheduler)
                .Select(message => new ProgramArguments(message.CommandLineArgs ?? Array.Empty<string>()))
                .ObserveOn(this.haveMainScheduler.Value.MainScheduler)
                .Subscribe(this.PublishArguments)
                .DisposeLaterBy(this.compositeDisposable);
        }

        public void StartListening() => this.Initialize();

        private void PublishArguments(ProgramArguments arguments)
        {
            if (arguments.IsUninstall)
            {
                this.eventPublisher.Publish(new CloseApp());
                return;
            }

            this.eventPublisher.Publish(new ShowWindow());
            if (arguments.IsFileNameValid)
            {
                this.eventPublisher.Publish(new TranslateFile(new[] { arguments.FileName }, true));
            }
        }
    }
}
