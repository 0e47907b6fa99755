/*
 * Checks what the translator shortcut opens when it runs through the program's container. When the
 * quick translate preference is set it opens the popup; otherwise it opens the main window's
 * translator page, and copied non-text content opens nothing. Each test builds its own container,
 * pushes shortcut texts through the shortcuts subject, and reads the outcome from the popup's
 * requests and the windowRequests list.
 */
using System.Reactive.Subjects;
using Autofac;
using DeepL.Models.App;
using DeepL.ViewModels.App;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Translator;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Clipboard;
using DeepL.ViewModels.ContextualPopup;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.TranslationHistory;
using Xunit;

namespace Client.Tests;

/// <summary>
/// The translator shortcut through the container; the test stands in for the App's keyboard hook and popup view.
/// </summary>
public sealed class ShortcutTests : IDisposable
{
    /// <summary>
    /// A fresh folder per test instance, handed to AppSpecificPaths so the program's files land
    /// here. Dispose deletes it with all its contents if it was created.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Subject<ClipboardShortcutText> shortcuts = new();
    private readonly Popup popup = new();
    private readonly TestLogger logger = new();
    // The text is copied from another program: the client's own process is blacklisted.
    private readonly System.Diagnostics.Process source = System.Diagnostics.Process.Start("sleep", "30");
    /// <summary>
    /// Pages the main window is asked to display, filled by the subscription that Container makes.
    /// </summary>
    private readonly List<MainWindowPage> windowRequests = [];

    public void Dispose()
    {
        source.Kill();
        source.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    private IContainer Container(bool popupPreferred)
    {
        var container = ContainerTests.Build(b =>
        {
            b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
            b.RegisterInstance(logger).As<ILogger>();
            b.RegisterInstance(new Listener(shortcuts)).As<ITranslatorShortcutListener>();
            b.RegisterInstance(popup).As<IContextualPopup>();
        });
        // The preference and the window subscription are both in place before the observer is
        // resolved, so the first shortcut already sees them.
        container.Resolve<IInstancePreferencesHandling>().UseQuickTranslateOnShortcut = popupPreferred;
        container.Resolve<IObserveMainWindowRequests>().ObserveDisplayMainWindowRequest.Subscribe(windowRequests.Add);
        // Resolved only for its effect: the tests rely on it to connect the shortcut subject to
        // the popup and to the window requests.
        container.Resolve<TranslatorShortcutObserver>();
        return container;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheShortcutOpensTheQuickTranslatePopupWhenPreferredElseTheMainWindow(bool popupPreferred)
    {
        using var container = Container(popupPreferred);

        // The id is the sleep process's, so the text counts as copied from another program.
        shortcuts.OnNext(new ClipboardShortcutText(source.Id, 0, 1, "Der Hund"));

        if (popupPreferred)
        {
            Assert.Equal("Der Hund", Assert.Single(popup.Requests).SourceText);
            Assert.Empty(windowRequests);
        }
        else
        {
            Assert.Empty(popup.Requests);
            Assert.Equal([MainWindowPage.Translator], windowRequests);
        }
    }

    [Fact]
    public void AnEmptyShortcutOpensTheMainWindowAndACopiedImageNothing()
    {
        using var container = Container(popupPreferred: true);

        // Content of type Other with empty text is the copied-image case, which must open nothing.
        shortcuts.OnNext(new ClipboardShortcutText(source.Id, 0, 1, "") { ClipboardContent = new ClipboardContent("", ClipboardContentType.Other) });
        Assert.Empty(windowRequests);
        Thread.Sleep(600);
        // This second empty shortcut carries no clipboard content, and it is the one expected to
        // open the translator page, not the popup.
        shortcuts.OnNext(new ClipboardShortcutText(source.Id, 0, 2, ""));

        Assert.Empty(popup.Requests);
        Assert.Contains(MainWindowPage.Translator, windowRequests);
    }

    /// <summary>The App's keyboard hook, giving the texts the test sends.</summary>
    internal sealed class Listener(IObservable<ClipboardShortcutText> texts) : ITranslatorShortcutListener
    {
        public IObservable<ClipboardShortcutText> ObserveClipboardTexts => texts;
    }

    private sealed class Popup : IContextualPopup
    {
        public readonly List<ContextualPopupRequest> Requests = [];
        /// <summary>
        /// Always true, so in the theory the preference alone chooses between the popup and the
        /// main window.
        /// </summary>
        public bool IsEnabled => true;
        public void Show(ContextualPopupRequest quickTranslateRequest) => Requests.Add(quickTranslateRequest);
    }
}
