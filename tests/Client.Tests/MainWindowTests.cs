using Autofac;
using DeepL.Models.App;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.App;
using DeepL.ViewModels.MainWindow;
using Xunit;

namespace Client.Tests;

public sealed class MainWindowTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TestLogger logger = new();

    public void Dispose()
    {
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    /// <summary>The container as the program builds it, its files under the test's folder.</summary>
    private IContainer Container(Action<ContainerBuilder>? extra = null) => ContainerTests.Build(b =>
    {
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(logger).As<ILogger>();
        extra?.Invoke(b);
    });

    [Fact]
    public void TheWindowPositionSavedIsRestoredAtTheNextStart()
    {
        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            state.Left = 40;
            state.Top = 50;
            state.Width = 1200;
            state.Height = 800;
            state.WindowState = WindowStateViewModel.Maximized;
            state.SaveWindowPosition();
        }

        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            Assert.Equal((40d, 50d, 1200d, 800d), (state.Left, state.Top, state.Width, state.Height));
            Assert.Equal(WindowStateViewModel.Maximized, state.WindowState);
        }
    }

    [Fact]
    public void ARestoredSizeBelowTheMinimumIsRaisedToIt()
    {
        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            state.Width = 500;
            state.Height = 300;
            state.SaveWindowPosition();
        }

        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            Assert.Equal((state.MinWindowWidth, state.MinWindowHeight), (state.Width, state.Height));
        }
    }
}
