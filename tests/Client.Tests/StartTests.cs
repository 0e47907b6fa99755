/*
 * Tests the start of the program. They check how command-line arguments are parsed and how a
 * second start hands its command line over a named pipe to the running instance. They also check
 * that a removal run shuts that instance down, that a bad route configuration is reported only
 * once, and that every interface the App's constructors need has a class. The tests that use pipes
 * first resolve the listener side, then write a message the way a second process would, and wait
 * on events or tasks with a 30-second bound. The last test walks constructor parameters
 * breadth-first from the App class, across both the App's metadata and the core registrations.
 */
using System.Globalization;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Autofac;
using Autofac.Core;
using DeepL.Models.App;
using DeepL.Utilities.Culture;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Ipc;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Program;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Settings;
using DeepL.Views;
using Xunit;

namespace Client.Tests;

public sealed class StartTests : IDisposable
{
    /// <summary>
    /// Created with content in the constructor, so the path exists and IsFileNameValid holds for
    /// it.
    /// </summary>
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
        // The assertions below show that a flag with a leading space and in upper case still
        // counts, that minimized also sets IsAutoStart, and that --nm-host-message takes the next
        // argument as its value.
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
        // The path lies under a file rather than a folder, so it cannot exist and is invalid.
        Assert.False(new Startup([Path.Combine(file, "missing.docx")]).IsFileNameValid);
    }

    [Fact]
    public async Task SecondStartForwardsItsCommandLineToTheFirst()
    {
        // A unique pipe name per test, so runs of the test never connect to each other's pipes.
        var pipe = new IpcPipeConfig("client-tests-" + Guid.NewGuid().ToString("N"));
        using var container = ContainerTests.Build(b =>
        {
            b.RegisterInstance(new TestLogger()).As<ILogger>();
            b.RegisterInstance(new InvariantCulture()).As<ICurrentCultureInfo>();
            b.RegisterInstance(pipe);
        });
        var events = container.Resolve<IEventAggregator>();
        // ToTask subscribes at once, so both events are awaited before listening starts and
        // neither can be missed.
        var shown = events.Observe<ShowWindow>().FirstAsync().ToTask();
        var translated = events.Observe<TranslateFile>().FirstAsync().ToTask();
        container.Resolve<IIpcListener>().StartListening();

        // The second start, as Program.Main runs it when an instance is running.
        var second = new IpcFacade(new IpcPipeFactory(pipe), new IpcReaderWriterFactory());
        // Although the file is sent with --minimized, the first instance is expected to ask for
        // the main window to be shown.
        second.WriteMessage(new ProgramArguments([file, "--minimized"]).ToInterProcessCallMessage());

        // The bound makes a broken pipe fail the test instead of hanging it.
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
        // Resolved for its effect: the test relies on it to react to the removal message by
        // calling IShutdown.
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
        /// <summary>
        /// Completes on the first ShutdownApplication call; TrySetResult makes any further calls do
        /// nothing.
        /// </summary>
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
        // The second check must not show the dialog again; DisplayCalls must end up holding a
        // single call.
        checker.CheckRouteConfigurationsAndShowDialog();

        var shown = Assert.Single(container.Resolve<DisplayCalls>());
        // The second argument of the display call is the text, and it must name the Address
        // setting.
        Assert.Contains(nameof(ISettings.Address), (string)shown.Arguments[1]!);
    }

    /// <summary>
    /// From the App on, each interface a constructor takes (also through Func, Lazy, Owned) has a class of Core
    /// (as its registrations give it) or of the App; the App's classes are read from its metadata.
    /// </summary>
    [Fact]
    public void EveryInterfaceTheAppTakesOnItsWayHasAClass()
    {
        // Func` matches a Func of any arity; the others match only one type argument.
        // IEnumerable`1 also marks a parameter that may resolve to an empty collection.
        string[] wrappers = ["Func`", "Lazy`1", "Owned`1", "IEnumerable`1"];
        // What ContainerAdapter gives the container as instances.
        HashSet<string?> seen = [typeof(IProgram).FullName, typeof(IProgramArguments).FullName, typeof(IDisposeOnAppExit).FullName];
        // A container holding only the core assembly's registrations, so core-side classes can be
        // looked up.
        using var core = new ContainerBuilder().RegisterAssemblies(typeof(ContainerRegistration).Assembly).Build();
        // The walk starts at the App class, which is found by full name among the metadata
        // classes.
        var classes = new Queue<Type>(AppMetadata.Classes.Value.Where(c => c.FullName == "DeepL.Views.App"));
        var missing = new List<string>();
        while (classes.TryDequeue(out var type))
            foreach (var parameter in type.GetConstructors().SelectMany(c => c.GetParameters()))
            {
                var taken = parameter.ParameterType;
                var many = false;
                // Peels nested wrappers from the outside in, keeping the last type argument each
                // time. Lazy<Owned<IFoo>> gives IFoo, and Func<string, IBar> gives its return type
                // IBar.
                while (taken.IsGenericType && wrappers.Any(taken.GetGenericTypeDefinition().Name.StartsWith))
                {
                    many |= taken.GetGenericTypeDefinition().Name == "IEnumerable`1";
                    taken = taken.GenericTypeArguments[^1];
                }

                // Skips types with no namespace (the != false test catches null) and System or
                // Autofac types. seen.Add returns false for a repeat, so each type is checked once
                // and cycles end.
                if (taken.Namespace?.StartsWith("System") != false || taken.Namespace.StartsWith("Autofac") || !seen.Add(taken.FullName))
                    continue;
                // The parameter type comes from metadata, so the runtime type is looked up by its
                // assembly-qualified name. If it cannot be loaded, only App classes count.
                var coreType = Type.GetType(taken.AssemblyQualifiedName!);
                // Matched by full name, because metadata types and runtime types are different
                // Type objects.
                var found = AppMetadata.Classes.Value.Where(c => c.FullName == taken.FullName || c.GetInterfaces().Any(i => i.FullName == taken.FullName))
                    .Concat(coreType is null ? [] : core.ComponentRegistry.RegistrationsFor(new TypedService(coreType)).Select(r => r.Activator.LimitType))
                    .ToList();
                // A collection may be empty: Autofac gives an empty one.
                if (found.Count == 0 && taken.IsInterface && !many)
                    missing.Add($"{taken.FullName} ({type.Name})");
                // Every class found, interface-typed or not, is queued so that its own
                // constructors are walked too.
                found.ForEach(classes.Enqueue);
            }

        // On failure the message lists each missing interface with the class that takes it.
        Assert.True(missing.Count == 0, string.Join(Environment.NewLine, missing));
    }

    private sealed class InvariantCulture : ICurrentCultureInfo
    {
        /// <summary>
        /// The invariant culture keeps culture-dependent text the same on every machine.
        /// </summary>
        public CultureInfo CurrentCulture => CultureInfo.InvariantCulture;
    }
}
