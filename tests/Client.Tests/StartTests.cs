using System.Globalization;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Autofac;
using DeepL.Models.App;
using DeepL.Utilities.Culture;
using DeepL.Utilities.Events;
using DeepL.Utilities.Ipc;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Settings;
using DeepL.Views;
using Xunit;

namespace Client.Tests;

public sealed class StartTests : IDisposable
{
    private readonly string file = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N") + ".docx");
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));

    public StartTests() => File.WriteAllText(file, "x");

    public void Dispose()
    {
        File.Delete(file);
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    [Fact]
    public void CommandLineGivesTheFileAndTheFlags()
    {
        var arguments = new ProgramArguments([file, " --MINIMIZED", "--nm-host-message", "{\"a\":1}"]);

        Assert.Equal(file, arguments.FileName);
        Assert.True(arguments.IsFileNameValid);
        Assert.True(arguments.IsMinimized);
        Assert.True(arguments.IsAutoStart);
        Assert.False(arguments.IsMaximized);
        Assert.False(arguments.IsUninstall);
        Assert.Equal("{\"a\":1}", arguments.NmHostMessage);

        var removal = new ProgramArguments(["--on-removal"]);
        Assert.True(removal.IsUninstall);
        Assert.False(removal.IsFileNameValid);
        Assert.False(removal.IsMinimized);
        Assert.False(removal.HasNmHostMessage);
        Assert.False(new Startup([Path.Combine(file, "missing.docx")]).IsFileNameValid);
    }

    [Fact]
    public async Task SecondStartForwardsItsCommandLineToTheFirst()
    {
        var pipe = new IpcPipeConfig("client-tests-" + Guid.NewGuid().ToString("N"));
        using var container = ContainerTests.Build(b =>
        {
            b.RegisterInstance(new TestLogger()).As<ILogger>();
            b.RegisterInstance(new InvariantCulture()).As<ICurrentCultureInfo>();
            b.RegisterInstance(pipe);
        });
        var events = container.Resolve<IEventAggregator>();
        var shown = events.Observe<ShowWindow>().FirstAsync().ToTask();
        var translated = events.Observe<TranslateFile>().FirstAsync().ToTask();
        container.Resolve<IIpcListener>().StartListening();

        // The second start, as Program.Main runs it when an instance is running.
        var second = new IpcFacade(new IpcPipeFactory(pipe), new IpcReaderWriterFactory());
        second.WriteMessage(new ProgramArguments([file, "--minimized"]).ToInterProcessCallMessage());

        await Task.WhenAll(shown, translated).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal([file], (await translated).Filepaths);
        Assert.True((await translated).ShowMainWindow);
    }

    [Fact]
    public async Task RemovalRunClosesTheRunningApp()
    {
        var pipe = new IpcPipeConfig("client-tests-" + Guid.NewGuid().ToString("N"));
        var app = new AppStandIn();
        using var container = ContainerTests.Build(b =>
        {
            b.RegisterInstance(new TestLogger()).As<ILogger>();
            b.RegisterInstance(new InvariantCulture()).As<ICurrentCultureInfo>();
            b.RegisterInstance(pipe);
            b.RegisterInstance(app).As<IShutdown>();
            b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        });
        container.Resolve<IAppViewModel>();
        container.Resolve<IIpcListener>().StartListening();

        // As AppRemovalContext sends it.
        new IpcFacade(new IpcPipeFactory(pipe), new IpcReaderWriterFactory())
            .WriteMessage(new InterProcessCallMessage([DeepL.Utilities.Program.CliFlags.OnRemovalCliFlag]));

        await app.ShutDown.WaitAsync(TimeSpan.FromSeconds(30));
    }

    /// <summary>The App's shutdown (WPF does not run here).</summary>
    private sealed class AppStandIn : IShutdown
    {
        private readonly TaskCompletionSource shutDown = new();
        public Task ShutDown => shutDown.Task;
        public bool IsShuttingDownApplication => shutDown.Task.IsCompleted;
        public void ShutdownApplication() => shutDown.TrySetResult();
    }

    [Fact]
    public void SettingsWithAnAddressThatIsNoWebAddressAreShownOnce()
    {
        using var container = ContainerTests.Build(b =>
            b.RegisterInstance(new Settings { Address = "127.0.0.1:8080" }).As<ISettings>());
        var checker = container.Resolve<IRouteConfigurationErrorChecker>();

        checker.CheckRouteConfigurationsAndShowDialog();
        checker.CheckRouteConfigurationsAndShowDialog();

        var shown = Assert.Single(container.Resolve<DisplayCalls>());
        Assert.Contains(nameof(ISettings.Address), (string)shown.Arguments[1]!);
    }

    private sealed class InvariantCulture : ICurrentCultureInfo
    {
        public CultureInfo CurrentCulture => CultureInfo.InvariantCulture;
    }
}
