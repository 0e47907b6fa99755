/*
 * Removes the installed app. Run sends a close request over IPC to the instance with the given id,
 * waits a fixed three seconds, then asks the installer to remove itself. If removal throws, the
 * process exits with code 2.
 */
using System;
using System.Threading.Tasks;
using DeepL.ViewModels.Installer;
using DeepL.Views.Installer;
using DeepL.ViewModels.Messages;
using DeepL.Utilities.Ipc;
using DeepL.ViewModels.Statistics;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Program;
using TimeSpan = System.TimeSpan;

namespace DeepL.Views;

internal class AppRemovalContext : IAppRemovalContext
{
    private readonly IInstaller installer;
    /// <summary>
    /// Factories chained in SendAppCloseSignal: instance id to pipe config, to pipe factory, to
    /// facade.
    /// </summary>
    private readonly Func<string, IpcPipeConfig> ipcPipeConfigFactory;
    private readonly Func<IpcPipeConfig, IpcPipeFactory> ipcPipeFactoryFactory;
    private readonly Func<IpcPipeFactory, IpcFacade> ipcFacadeFactory;
    private readonly Func<string[], InterProcessCallMessage> interProcessCallMessageFactory;
    private readonly ILogger logger;
    
    /// <summary>
    /// The StatisticHub parameter is discarded; it is only requested from the container.
    /// </summary>
    public AppRemovalContext(
        IInstaller                                       installer,
        StatisticHub                                     _,
        Func<string, IpcPipeConfig>                      ipcPipeConfigFactory,
        Func<IpcPipeConfig, IpcPipeFactory>              ipcPipeFactoryFactory,
        Func<IpcPipeFactory, IpcFacade>                  ipcFacadeFactory,
        Func<string[], InterProcessCallMessage>          interProcessCallMessageFactory,
        ILogger                                          logger)
    {
        this.installer                    = installer;
        this.ipcPipeConfigFactory         = ipcPipeConfigFactory;
        this.ipcPipeFactoryFactory        = ipcPipeFactoryFactory;
        this.ipcFacadeFactory             = ipcFacadeFactory;
        this.interProcessCallMessageFactory = interProcessCallMessageFactory;
        this.logger                       = logger;

        this.logger.Info("Created AppRemovedContext");
    }

    public void Run(string applicationInstanceId)
    {
        this.logger.Info("Stopping running deepl app (if any)");
        this.SendAppCloseSignal(applicationInstanceId);

        this.logger.Info("Wait for stop");
        // Blocks the calling thread for three seconds. Nothing confirms that the instance stopped,
        // so removal proceeds either way.
        Task.Delay(TimeSpan.FromSeconds(3)).GetAwaiter().GetResult();
        
        this.logger.Info("Beginning running app removal");
        // A failed removal ends the process at once with exit code 2. On success, Run returns
        // normally.
        if(this.DoInstallerRemovals())
            Environment.Exit(2);
    }
    
    private void SendAppCloseSignal(string applicationInstanceId)
    {
        var ipcPipeConfig  = this.ipcPipeConfigFactory(applicationInstanceId);
        var ipcPipeFactory = this.ipcPipeFactoryFactory(ipcPipeConfig);
        var ipcFacade      = this.ipcFacadeFactory(ipcPipeFactory);

        try
        {
            // The message carries only the removal CLI flag. A write failure is logged as a
            // warning and does not stop Run from waiting and removing.
            ipcFacade.WriteMessage(this.interProcessCallMessageFactory([CliFlags.OnRemovalCliFlag]));
        }
        catch (Exception e)
        {
            this.logger.Warning("Error during ipcfacade removal. Warning: {Exception}", e);
        }
    }

    /// <summary>
    /// Returns <c>true</c> when the removal failed and the caller must <c>Exit</c>.
    /// </summary>
    private bool DoInstallerRemovals()
    {
        try
        {
            this.installer.OnRemoval();
            return false;
        }
        catch (Exception e)
        {
            this.logger.Error("Error during removal [zeroinstall]. Error: {Exception}", e);
            return true;
        }
    }
}
