/*
 * Tests quick translate and the tooling service end to end by resolving them from the container,
 * which is set up to talk to a StandInServer started for each test instance. The constructor adds
 * a temporary paths root, a logger, the UI culture, the clipboard, the translator tab's view model
 * and settings that point every route at that server. The tests then check detection,
 * sentence-wise translation with context, rewriting, length and usage limits, the popup's language
 * switching and clipboard retries. Dispose tears down the container, the server and the temporary
 * directory.
 */
using Autofac;
using DeepL.Models.App;
using DeepL.Models.Localization;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Tooling;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.App;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.QuickTranslate;
using DeepL.ViewModels.Settings;
using StandIn;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Quick translate and tooling (detect, translate, rewrite) through the container against the stand-in
/// server. The test gives the container what the App adds (UI culture, clipboard) and, for now, what is
/// not in yet (the translator tab's view model, the text writer's decorator registration).
/// </summary>
public sealed class QuickTranslateTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so the Guid suffix gives every test its own
    /// directory. The same holds for the server and the container.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StandInServer server = new StandInServer().Start();
    private readonly IContainer container;

    public QuickTranslateTests()
    {
        container = ContainerTests.Build(b =>
        {
            b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
            b.RegisterInstance(new TestLogger()).As<ILogger>();
            // The logging decorator wraps the text writer (a special case for the registration).
            b.RegisterType<DeepL.Models.Translator.TextWriter>().As<DeepL.Models.Translator.ITextWriter>();
            b.RegisterInstance(new UiCulture()).As<DeepL.Utilities.Culture.ICurrentCultureInfo>();
            b.RegisterInstance(new Clipboard()).As<DeepL.Models.Translator.IClipboardNative>();
            b.RegisterInstance(new Translator()).As<DeepL.ViewModels.Translator.ITextTranslatorViewModel>();
            // The address and both text translation routes go to the server's jsonrpc endpoint, so
            // free and Pro requests reach the same handler.
            b.RegisterInstance(new Settings { Address = server.HttpUrl, TextTranslationRoute = server.HttpUrl + "jsonrpc", TextTranslationProRoute = server.HttpUrl + "jsonrpc" }).As<ISettings>();
        });
    }

    /// <summary>
    /// The container is disposed before the server it talks to. The directory is deleted
    /// recursively, and only if the code under test created it.
    /// </summary>
    public void Dispose()
    {
        container.Dispose();
        server.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    /// <summary>
    /// A fresh service is resolved from the factory on every access, with ToolingApi passed for
    /// both arguments.
    /// </summary>
    private IToolingService Tooling => container.Resolve<IToolingServiceFactory>().Create(ToolingServiceType.ToolingApi, ToolingServiceType.ToolingApi);

    [Fact]
    public async Task ToolingDetectsTheLanguageAndTranslatesEachSentenceKeepingTheLines()
    {
        // This text has three sentences on two lines, and the second line starts with two spaces.
        var request = new TextTranslationRequest("Der Hund ist hier. Die Katze auch.\n  Und das Haus!", CultureInfos.EnglishGb);

        Assert.Equal(CultureInfos.German.TwoLetterISOLanguageName, (await Tooling.DetectLanguageAsync(request)).TwoLetterISOLanguageName);
        var result = await Tooling.TranslateAsync(request);

        // Each sentence is translated on its own and gets its own prefix. The line break comes
        // back as Environment.NewLine and the indentation stays.
        Assert.Equal($"[en-GB] Der Hund ist hier. [en-GB] Die Katze auch.{Environment.NewLine}  [en-GB] Und das Haus!", result.TargetText);
        Assert.Equal("de", result.SourceLanguage.TwoLetterISOLanguageName);
        Assert.Equal(CultureInfos.EnglishGb, result.TargetLanguage);
    }

    [Fact]
    public async Task EachJobCarriesTheSentencesBeforeAndTheNextSentenceAsContext()
    {
        // Four sentences make four jobs, read back from the server in sentence order.
        await Tooling.TranslateAsync(new TextTranslationRequest("One. Two. Three. Four.", CultureInfos.German));

        var jobs = server.Service<LmtService>().LastJobs!;
        // Reads one job's context array by its key and turns the JSON into strings.
        string[] Context(int job, string key) => jobs[job][key]!.ToObject<string[]>()!;
        // Job 2 is "Three.", so its before-context is every earlier sentence and its after-context
        // is only the next one.
        Assert.Equal(["One.", "Two."], Context(2, "raw_en_context_before"));
        Assert.Equal(["Four."], Context(2, "raw_en_context_after"));
        Assert.Equal(["Two."], Context(0, "raw_en_context_after"));
        // The last sentence has nothing after it, so its after-context is empty rather than
        // missing.
        Assert.Empty(Context(3, "raw_en_context_after"));
    }

    [Fact]
    public async Task RewriteReturnsTheRewrittenText()
    {
        var result = await Tooling.RewriteTextAsync("Das ist gut. Sehr gut.", CultureInfos.German, WriteStyle.None);

        Assert.Equal("[DE write] Das ist gut. [DE write] Sehr gut.", result.RewrittenText);
        Assert.Equal("de", result.Language.TwoLetterISOLanguageName);
    }

    [Fact]
    public async Task ATextOverTheUsersLimitIsTooLongWithoutAskingTheServer()
    {
        // 2001 is one character over the limit of 2000 that the popup test reads from
        // MaxTextLength.
        await Assert.ThrowsAsync<TextTooLongException>(() => Tooling.TranslateAsync(new TextTranslationRequest(new string('a', 2001), CultureInfos.German)));

        // No job reached the server, so the length check happens on the client.
        Assert.Null(server.Service<LmtService>().LastJobs);
    }

    [Fact]
    public async Task TheServersUsageLimitErrorBecomesTheModelsException()
    {
        // Makes the server answer with its usage limit error, which the test expects to surface as
        // UsageLimitReachedException.
        server.Service<LmtService>().UsageLimit = 5;

        await Assert.ThrowsAsync<UsageLimitReachedException>(() => Tooling.TranslateAsync(new TextTranslationRequest("Ein langer Satz.", CultureInfos.EnglishUs)));
    }

    [Fact]
    public async Task ThePopupShowsTheTranslationAndDetectedLanguageAndRetranslatesIntoANewTargetLanguage()
    {
        var popup = container.Resolve<Func<ContextualPopupRequest, IQuickTranslateViewModel>>()(
            new ContextualPopupRequest { SourceText = "Der Hund ist hier.", SourceAppName = "Editor", OpenType = ContextualPopupOpenType.Shortcut });

        await Until(() => popup.QuickTranslationState == QuickTranslationState.TranslationFinished);
        // No target was chosen before, so the UI language is the target.
        Assert.Equal(CultureInfos.EnglishGb, popup.TargetLanguage.CultureInfo);
        Assert.Equal("[en-GB] Der Hund ist hier.", popup.Translation);
        Assert.Equal("de", popup.LastTextTranslationResult!.SourceLanguage.TwoLetterISOLanguageName);

        var french = popup.PossibleLanguages.First(language => language.CultureInfo.TwoLetterISOLanguageName == "fr");
        // Picking a language retranslates the text and updates the stored preference and the
        // recently used list.
        popup.SelectTargetLanguageCommand.Execute(french);

        await Until(() => popup.Translation == "[FR] Der Hund ist hier.");
        // The choice is stored by culture name as the last quick translate target.
        Assert.Equal(french.CultureInfo.Name, container.Resolve<IInstancePreferencesHandling>().QuickTranslateLastTargetLanguage);
        Assert.Equal(french, popup.RecentlyUsedLanguages[0]);
        // The spinner shows only for a translation that takes longer than its delay.
        await Task.Delay(700);
        // The translation has finished by now, so the indicator is off.
        Assert.False(popup.ShowTranslatingIndicator);

        // A target chosen while the translation into another is still awaited keeps its own text.
        popup.SelectTargetLanguageCommand.Execute(popup.PossibleLanguages.First(language => language.CultureInfo.TwoLetterISOLanguageName == "es"));
        using var held = new ManualResetEventSlim();
        var holding = new TaskCompletionSource();
        // Blocks the main scheduler until held is set. Completing holding first tells the test the
        // block has started.
        System.Reactive.Concurrency.Scheduler.Schedule(container.Resolve<DeepL.Utilities.Scheduling.IHaveMainScheduler>().MainScheduler, () => { holding.SetResult(); held.Wait(); });
        await holding.Task;
        // en-GB is chosen while the main scheduler is blocked. The Spanish text still shows during
        // the block, and once the scheduler is released the popup settles on the latest choice.
        popup.SelectTargetLanguageCommand.Execute(popup.PossibleLanguages.First(language => language.CultureInfo.Equals(CultureInfos.EnglishGb)));
        await Until(() => popup.Translation == "[ES] Der Hund ist hier.");
        held.Set();
        await Until(() => popup.Translation == "[en-GB] Der Hund ist hier.");
    }

    [Fact]
    public async Task ATextOverTheLimitEndsInTheTooLongError()
    {
        var popup = container.Resolve<Func<ContextualPopupRequest, IQuickTranslateViewModel>>()(
            new ContextualPopupRequest { SourceText = new string('a', 2001), OpenType = ContextualPopupOpenType.Shortcut });

        await Until(() => popup.QuickTranslationState == QuickTranslationState.Error);
        Assert.Equal(QuickTranslationError.TextTooLong, popup.QuickTranslationError);
        // MaxTextLength reports the same 2000 limit that the 2001-character text goes over.
        Assert.Equal(2000, popup.MaxTextLength);
    }

    [Fact]
    public async Task AClipboardHeldByAnotherApplicationIsTriedAgainOnlyWithRetry()
    {
        var busyTwice = new Clipboard { Busy = 2 };
        // With Busy = 2 the first two copies throw and the third succeeds, so retrying writes the
        // text.
        Assert.True(await new DeepL.Models.Translator.ClipboardWriter(busyTwice, new TestLogger()).WriteTextToClipboardAsync("Hallo", true));
        Assert.Equal("Hallo", busyTwice.Text);

        // Without retry, one busy attempt is enough to make the writer return false instead of
        // throwing.
        Assert.False(await new DeepL.Models.Translator.ClipboardWriter(new Clipboard { Busy = 1 }, new TestLogger()).WriteTextToClipboardAsync("Hallo", false));
    }

    private sealed class UiCulture : DeepL.Utilities.Culture.ICurrentCultureInfo
    {
        /// <summary>
        /// en-GB is the UI language, so the popup uses it as its target when no target was chosen
        /// before.
        /// </summary>
        public System.Globalization.CultureInfo CurrentCulture => CultureInfos.EnglishGb;
    }

    /// <summary>The clipboard the App gives; held open by another application for the first Busy writes.</summary>
    private sealed class Clipboard : DeepL.Models.Translator.IClipboardNative
    {
        public int Busy { get; set; }
        public string? Text { get; private set; }

        public void Copy(string text)
        {
            // Post-decrement means Busy = 2 fails on the calls that see 2 and 1 and succeeds once
            // it sees 0.
            if (Busy-- > 0)
                throw new System.Runtime.InteropServices.ExternalException("The clipboard is open in another application.");
            Text = text;
        }

        public void Paste() { }
    }

    /// <summary>
    /// Both members do nothing; the tests only need the type to resolve.
    /// </summary>
    private sealed class Translator : DeepL.ViewModels.Translator.ITextTranslatorViewModel
    {
        public void FocusOnSourceText() { }
        public void SignalShortcutCalledWithEmptyText() { }
    }

    /// <summary>
    /// Polls every 20 ms for up to about ten seconds of delays, then asserts the condition so a
    /// timeout fails the test.
    /// </summary>
    private static async Task Until(Func<bool> condition)
    {
        for (var waited = 0; !condition() && waited < 10_000; waited += 20)
            await Task.Delay(20);
        Assert.True(condition());
    }
}
