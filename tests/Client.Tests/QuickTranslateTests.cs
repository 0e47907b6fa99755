using Autofac;
using DeepL.Models.App;
using DeepL.ViewModels.App;
using DeepL.Models.Localization;
using DeepL.Models.Tooling;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Settings;
using StandIn;
using Xunit;

namespace Client.Tests;

/// <summary>Tooling (detect, translate, rewrite) through the container against the stand-in server.</summary>
public sealed class QuickTranslateTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StandInServer server = new StandInServer().Start();
    private readonly IContainer container;

    public QuickTranslateTests()
    {
        container = ContainerTests.Build(b =>
        {
            b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
            b.RegisterInstance(new TestLogger()).As<ILogger>();
            b.RegisterInstance(new Settings { Address = server.HttpUrl, TextTranslationRoute = server.HttpUrl + "jsonrpc", TextTranslationProRoute = server.HttpUrl + "jsonrpc" }).As<ISettings>();
        });
    }

    public void Dispose()
    {
        container.Dispose();
        server.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    private IToolingService Tooling => container.Resolve<IToolingServiceFactory>().Create(ToolingServiceType.ToolingApi, ToolingServiceType.ToolingApi);

    [Fact]
    public async Task ToolingDetectsTheLanguageAndTranslatesEachSentenceKeepingTheLines()
    {
        var request = new TextTranslationRequest("Der Hund ist hier. Die Katze auch.\n  Und das Haus!", CultureInfos.EnglishGb);

        Assert.Equal(CultureInfos.German.TwoLetterISOLanguageName, (await Tooling.DetectLanguageAsync(request)).TwoLetterISOLanguageName);
        var result = await Tooling.TranslateAsync(request);

        Assert.Equal($"[en-GB] Der Hund ist hier. [en-GB] Die Katze auch.{Environment.NewLine}  [en-GB] Und das Haus!", result.TargetText);
        Assert.Equal("de", result.SourceLanguage.TwoLetterISOLanguageName);
        Assert.Equal(CultureInfos.EnglishGb, result.TargetLanguage);
    }

    [Fact]
    public async Task EachJobCarriesTheSentencesBeforeAndTheNextSentenceAsContext()
    {
        await Tooling.TranslateAsync(new TextTranslationRequest("One. Two. Three. Four.", CultureInfos.German));

        var jobs = server.Service<LmtService>().LastJobs!;
        string[] Context(int job, string key) => jobs[job][key]!.ToObject<string[]>()!;
        Assert.Equal(["One.", "Two."], Context(2, "raw_en_context_before"));
        Assert.Equal(["Four."], Context(2, "raw_en_context_after"));
        Assert.Equal(["Two."], Context(0, "raw_en_context_after"));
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
        await Assert.ThrowsAsync<TextTooLongException>(() => Tooling.TranslateAsync(new TextTranslationRequest(new string('a', 2001), CultureInfos.German)));

        Assert.Null(server.Service<LmtService>().LastJobs);
    }

    [Fact]
    public async Task TheServersUsageLimitErrorBecomesTheModelsException()
    {
        server.Service<LmtService>().UsageLimit = 5;

        await Assert.ThrowsAsync<UsageLimitReachedException>(() => Tooling.TranslateAsync(new TextTranslationRequest("Ein langer Satz.", CultureInfos.EnglishUs)));
    }
}
