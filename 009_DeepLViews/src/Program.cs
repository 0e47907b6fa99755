using System.Threading;
using DeepL.DI;
using DeepL.Utilities.Ipc;

namespace DeepL.Views
{
    /// <summary>
    /// The program: a removal run closes the running app and removes; a second start forwards its
    /// command line to the running app over IPC and ends; else the container creates the app and runs it.
    /// </summary>
    public sealed class Program : IProgram
    {
        public event Action? Exit;

        /// <summary>
        /// One app per user: names the single-instance mutex and the IPC pipe.
        /// </summary>
        public string ApplicationInstanceId { get; } = Constants.AppUserModelId + "." + Environment.UserName;

        [STAThread]
        public static void Main(string[] args) => new Program().Run(args);

        private void Run(string[] args)
        {
            var programArguments = new ProgramArguments(args);
            // The main scheduler is taken from this thread's context when first asked for, which may be
            // before the app runs: it is the dispatcher's of this (the UI) thread from the start.
            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext());
            try
            {
                using var containerAdapter = new ContainerAdapter(this, programArguments);
                if (programArguments.IsUninstall)
                {
                    containerAdapter.CreateAppRemovalContext().Run(ApplicationInstanceId);
                    return;
                }

                using var singleInstance = new Mutex(true, @"Local\" + ApplicationInstanceId, out var isFirstInstance);
                if (!isFirstInstance)
                {
                    var ipcFacade = new IpcFacade(new IpcPipeFactory(new IpcPipeConfig(ApplicationInstanceId)), new IpcReaderWriterFactory());
                    ipcFacade.WriteMessage(programArguments.ToInterProcessCallMessage());
                    return;
                }

                containerAdapter.CreateApp().Run();
            }
            finally
            {
                Exit?.Invoke();
            }
        }
    }
}
