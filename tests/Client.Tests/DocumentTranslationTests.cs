using System.Globalization;
using System.Reactive.Concurrency;
using Autofac;
using DeepL.Models.Account;
using DeepL.Models.App;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.Glossary;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using DeepL.ViewModels.DocumentTranslation.Display.Quota;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.ViewModels.DocumentTranslation.Pdf;
using DeepL.ViewModels.DocumentTranslation.Quota;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.Localization;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Ocr;
using DeepL.ViewModels.Translator;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Settings;
using StandIn;
using Xunit;

namespace Client.Tests;

public sealed class DocumentTranslationTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so every test gets its own folder;
    /// the "N" format gives 32 hex digits with no dashes.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Registered as ILogger in every container the test builds, so a test can assert afterwards
    /// that nothing logged an error.
    /// </summary>
    private readonly TestLogger logger = new();
    /// <summary>
    /// Started while the fields are initialized, before the constructor body runs, so its ports are
    /// known when Container builds the settings.
    /// </summary>
    private readonly StandInServer server = new StandInServer().Start();

    /// <summary>
    /// The folder must exist before NewDocument or a test writes its source files into it.
    /// </summary>
    public DocumentTranslationTests() => Directory.CreateDirectory(root);

    public void Dispose()
    {
        // The server is stopped before the folder is removed; the recursive delete also takes the
        // out subfolder and anything the containers saved under root.
        server.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    /// <summary>
    /// Tests set limits on this service before starting work, and read its Documents to see what
    /// actually reached the server.
    /// </summary>
    private DocumentTranslationService Service => server.Service<DocumentTranslationService>();

    /// <summary>The container as the program builds it, its files under the test's folder and its routes on the stand-in.</summary>
    private IContainer Container(bool proUser = false, Action<ContainerBuilder>? extra = null) => ContainerTests.Build(b =>
    {
        // Without proUser nothing is registered for ICurrentUserFeatures here, so the container
        // keeps whatever the base build provides; the free-user file size test relies on that.
        if (proUser)
            b.RegisterInstance(new ProFeatures()).As<ICurrentUserFeatures>();
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(new DialogsTests.ScriptedFolderDialog()).As<IFolderDialogFactory>();
        b.RegisterInstance(logger).As<ILogger>();
        b.RegisterInstance(new Settings
        {
            Address = server.HttpUrl,
            DocTransRoute = $"http://127.0.0.1:{server.GrpcPort}/",
            GlossaryRoute = "glossary",
            AccountServiceRoute = $"http://127.0.0.1:{server.GrpcPort}/",
        }).As<ISettings>();
        // Runs last, so in Autofac a test's own registration overrides an earlier one for the same
        // service.
        extra?.Invoke(b);
    });

    /// <summary>
    /// Every call reuses the same source path, so a second call overwrites the first file. For
    /// example, NewDocument("Hello world.") writes root/report.txt and targets root/out/report
    /// DE.txt, translating into German with automatic formality.
    /// </summary>
    private Document NewDocument(string text, string sourceLanguage = "en", string extension = ".txt")
    {
        string source = Path.Combine(root, "report" + extension);
        File.WriteAllText(source, text);
        Directory.CreateDirectory(Path.Combine(root, "out"));
        return new Document(Guid.NewGuid(), source, CultureInfo.GetCultureInfo(sourceLanguage), CultureInfo.GetCultureInfo("de"),
                            DateTimeOffset.Now, Path.Combine(root, "out", "report DE" + extension), DocTransFormality.Automatic, null);
    }

    /// <summary>
    /// Polls every 50 ms for up to 20000 ms, about 400 checks. The final Assert evaluates the
    /// condition again, so a timeout fails the test instead of letting it continue.
    /// </summary>
    private static void WaitFor(Func<bool> condition)
    {
        for (var waited = 0; !condition() && waited < 20000; waited += 50)
            Thread.Sleep(50);
        Assert.True(condition());
    }

    /// <summary>
    /// Exercises the whole path of upload, translation and download through the scheduler alone.
    /// </summary>
    [Fact]
    public void ADocumentIsUploadedTranslatedAndDownloadedIntoTheTargetFolder()
    {
        using var container = Container();
        var scheduler = container.Resolve<IDocumentScheduler>();
        var document = NewDocument("Hello world.");

        Assert.True(scheduler.AddDocument(document));
        // Waiting for either end state lets a failure surface at the next assert instead of as a
        // 20 second timeout.
        WaitFor(() => document.Status.Status is Status.Done or Status.Failed);

        Assert.Equal(Status.Done, document.Status.Status);
        Assert.Equal("[De] Hello world.", File.ReadAllText(document.TargetFileName));
        // "Hello world." has 12 characters, which is the count the document must report.
        Assert.Equal("Hello world.".Length, document.Status.TranslatedCharacterCount);
        Assert.Same(document, Assert.Single(scheduler.Documents));
    }

    /// <summary>
    /// Starts from the pending files and the translate command, with the options as a new container
    /// has them.
    /// </summary>
    [Fact]
    public void WithFreshOptionsATranslatedTextIsWrittenNextToItsSource()
    {
        using var container = Container();
        string source = Path.Combine(root, "notes.txt");
        File.WriteAllText(source, "Hello world.");
        container.Resolve<IPendingFilesViewModel>().AddPendingFile(source);
        var translate = container.Resolve<IDocumentTranslateViewModel>().TranslateCommand;
        var scheduler = container.Resolve<IDocumentScheduler>();

        // On the UI thread, as a button runs it.
        container.Resolve<IHaveMainScheduler>().MainScheduler.Schedule(() => translate.Execute(null));

        WaitFor(() => scheduler.Documents.Any(document => document.Status.Status is Status.Done or Status.Failed));
        var document = Assert.Single(scheduler.Documents);
        Assert.Equal(Status.Done, document.Status.Status);
        // With fresh options the target is expected in the source's own folder, root, rather than
        // in an out folder.
        Assert.Equal(root, Path.GetDirectoryName(document.TargetFileName));
        // EndsWith leaves room for whatever prefix the translation adds.
        Assert.EndsWith("Hello world.", File.ReadAllText(document.TargetFileName));
    }

    [Fact]
    public async Task ASignedInUserWhoseQuotaIsUsedUpGetsTheQuotaReachedDialogInsteadOfAnUpload()
    {
        // A limit of one document means the first translation below uses up the quota.
        Service.DocumentLimit = 1;
        using var container = Container();
        var used = NewDocument("Hello world.");
        container.Resolve<IDocumentScheduler>().AddDocument(used);
        WaitFor(() => used.Status.Status is Status.Done or Status.Failed);
        var pending = container.Resolve<IPendingFilesViewModel>();
        var quota = container.Resolve<IDocumentTranslateQuotaViewModel>();

        // Signing in comes after the quota is used, so the quota view model has to pick up the
        // reached state from the server.
        await container.Resolve<LoginFacade>().LoginAsync();
        WaitFor(() => quota.IsDocumentQuotaReached);
        container.Resolve<IEventAggregator>().Publish(new TranslateFile([used.FileName]));

        // The quota dialog must be shown, no file may be pending, and the server must still hold
        // only the first document, so no second upload happened.
        Assert.True(container.Resolve<DisplayCalls>().Any(nameof(IDisplayDocumentQuotaReachedView.Show)));
        Assert.Empty(pending.PendingFiles);
        Assert.Single(Service.Documents);
    }

    [Fact]
    public void AnUploadTheServerRefusesEndsInTheMappedError()
    {
        // A limit of zero makes the server refuse the upload itself.
        Service.NonDownloadedLimit = 0;
        using var container = Container();
        var document = NewDocument("Hello world.");

        container.Resolve<IDocumentScheduler>().AddDocument(document);
        WaitFor(() => document.Status.Status is Status.Done or Status.Failed);

        Assert.Equal(DocumentErrorKind.TooManyNonDownloadedDocuments, document.Status.DocumentError?.Kind);
        Assert.Equal("812_too_many_non_downloaded_documents", document.Status.DocumentError?.DetailedErrorCode);
        // The refused upload must leave no file at the target.
        Assert.False(File.Exists(document.TargetFileName));
    }

    [Fact]
    public void ATranslationTheServerFailsEndsInTheErrorOfItsCode()
    {
        using var container = Container();
        // Source and target are both German, which the server answers with the error the test
        // expects.
        var document = NewDocument("Hallo Welt.", sourceLanguage: "de");

        container.Resolve<IDocumentScheduler>().AddDocument(document);
        WaitFor(() => document.Status.Status is Status.Done or Status.Failed);

        Assert.Equal(DocumentErrorKind.LanguagesMustBeDifferent, document.Status.DocumentError?.Kind);
    }

    [Fact]
    public void CancellingADocumentCancelsItAtTheServer()
    {
        // int.MaxValue status queries keep the document translating, so the cancel always arrives
        // while the server is still working on it.
        Service.StatusQueriesUntilDone = int.MaxValue;
        using var container = Container();
        var scheduler = container.Resolve<IDocumentScheduler>();
        var document = NewDocument("Hello world.");

        scheduler.AddDocument(document);
        WaitFor(() => document.Status.Status == Status.Translating);
        scheduler.CancelDocument(document);

        WaitFor(() => Service.Documents.Single().State == DocumentTranslationService.DocumentState.Canceled);
        // Gives the client time to act on the cancellation after the server has recorded it,
        // before the final status and file are checked.
        Thread.Sleep(1500);
        Assert.Equal(Status.Cancelled, document.Status.Status);
        Assert.False(File.Exists(document.TargetFileName));
    }

    [Fact]
    public async Task SavedDocumentsComeBackAfterAReloadButFailedOnesDoNot()
    {
        var done = NewDocument("Hello world.");
        done.Status = DocumentStatuses.Done(12);
        done.TermbaseId = Guid.NewGuid();
        var failed = NewDocument("Hello world.");
        failed.Status = DocumentStatuses.Failed("no", "", DocumentErrorKind.TooManyCharacters);
        // Two containers share root through AppSpecificPaths, so the second one reads what the
        // first one saved. Disposing the first container before loading separates the two runs.
        using (var container = Container())
        {
            await container.Resolve<ISavedDocumentTranslationsHandling>().SaveDocumentsAsync([done, failed]);
        }

        List<Document> loaded;
        using (var container = Container())
        {
            loaded = await container.Resolve<ISavedDocumentTranslationsHandling>().LoadSavedDocumentsAsync();
        }

        // Only the Done document comes back; the Failed one is dropped on reload even though it
        // was saved.
        var document = Assert.Single(loaded);
        Assert.Equal(done.Id, document.Id);
        Assert.Equal(done.FileName, document.FileName);
        Assert.Equal(done.TargetFileName, document.TargetFileName);
        Assert.Equal("en", document.SourceLanguage?.Name);
        Assert.Equal("de", document.TargetLanguage.Name);
        Assert.Equal(done.TermbaseId, document.TermbaseId);
        Assert.Equal(Status.Done, document.Status.Status);
        Assert.Equal(12, document.Status.TranslatedCharacterCount);
        Assert.Empty(logger.Errors);
    }

    [Fact]
    public async Task TheGlossariesOfTheAccountComeAsTermbasesWithTheirLanguagePairs()
    {
        // The termbase's language pairs are expected to come back as dictionary infos in the order
        // they were added.
        server.Service<GlossaryService>().AddTermbase("Legal", "e", ("de>en", "Vertrag\tcontract"), ("en>fr", "contract\tcontrat"));
        using var container = Container(proUser: true);

        var termbase = Assert.Single(await container.Resolve<IGlossaryRequester>().GetTermbasesAsync(UserProduct.DocumentTranslation));

        Assert.Equal("Legal", termbase.Name);
        Assert.Equal(TermbaseRight.Edit, termbase.Right);
        Assert.Equal(["de>en", "en>fr"], termbase.TermDictionaryInfos.Select(info => $"{info.SourceLanguage.TwoLetterISOLanguageName}>{info.TargetLanguage.TwoLetterISOLanguageName}"));
    }

    [Fact]
    public void ADocumentWithAGlossaryIsTranslatedWithTheDictionaryOfItsLanguagePair()
    {
        // The termbase has both directions, and the document is English to German, so the en>de
        // dictionary's id must be chosen.
        var stored = server.Service<GlossaryService>().AddTermbase("Legal", "u", ("de>en", "Vertrag\tcontract"), ("en>de", "contract\tVertrag"));
        using var container = Container(proUser: true);
        var document = NewDocument("The contract.");
        document.TermbaseId = stored.Id;

        container.Resolve<IDocumentScheduler>().AddDocument(document);
        WaitFor(() => document.Status.Status is Status.Done or Status.Failed);

        Assert.Equal(Status.Done, document.Status.Status);
        Assert.Equal(stored.Dictionaries["en>de"].Id, document.TermbaseDictionaryId);
        // The server must receive the termbase id, not the dictionary id, as the upload's
        // termbase.
        Assert.Equal(stored.Id.ToString(), Service.Documents.Single().TermbaseId);
    }

    [Fact]
    public async Task TheGlossaryChosenOnTheDocumentPageIsTheTermbaseOfTheUpload()
    {
        var stored = server.Service<GlossaryService>().AddTermbase("Legal", "u", ("en>de", "contract\tVertrag"));
        using var container = Container(proUser: true);
        await container.Resolve<LoginFacade>().LoginAsync();
        container.Resolve<IInstancePreferencesHandling>().DocTransSaveFolderStrategy = DocTransSaveFolderStrategy.SourceFolder;
        var page = container.Resolve<IDocumentMenuBarViewModel>();
        var cultures = container.Resolve<ICulturesViewModel>();
        // Choosing English to German gives the glossary list a language pair to load for.
        container.Resolve<ISelectedSourceLanguageViewModel>().SelectLanguageCommand.Execute(cultures.Find(CultureInfo.GetCultureInfo("en")));
        container.Resolve<ISelectedTargetLanguageViewModel>().SelectLanguageCommand.Execute(cultures.Find(CultureInfo.GetCultureInfo("de")));
        // Waits until loading has finished with at least one glossary, so PossibleGlossaries is
        // filled before one is selected.
        WaitFor(() => page.GlossariesViewModel.HasGlossaries && !page.GlossariesViewModel.IsLoadingGlossaries);

        // As the page's glossary selection sets it.
        ((DeepL.ViewModels.DocumentTranslation.Glossary.GlossariesViewModel)page.GlossariesViewModel).SelectedGlossary =
            page.GlossariesViewModel.PossibleGlossaries.Single();
        string source = Path.Combine(root, "report.txt");
        File.WriteAllText(source, "The contract.");
        container.Resolve<IPendingFilesViewModel>().AddPendingFile(source);
        page.DocumentTranslateViewModel.TranslateCommand.Execute(null);

        // Waits on the server's state rather than the client's, since the upload was started
        // through the page and no Document object is at hand.
        WaitFor(() => Service.Documents.SingleOrDefault()?.State is DocumentTranslationService.DocumentState.Done);
        Assert.Equal(stored.Id.ToString(), Service.Documents.Single().TermbaseId);
    }

    [Fact]
    public void AGlossaryWithoutTheLanguagePairFailsTheDocumentBeforeItIsTranslated()
    {
        // Only de>en exists, so an English to German document has no matching dictionary.
        var stored = server.Service<GlossaryService>().AddTermbase("Legal", "u", ("de>en", "Vertrag\tcontract"));
        using var container = Container(proUser: true);
        var document = NewDocument("The contract.");
        document.TermbaseId = stored.Id;

        container.Resolve<IDocumentScheduler>().AddDocument(document);
        WaitFor(() => document.Status.Status is Status.Done or Status.Failed);

        Assert.Equal(DocumentErrorKind.GlossaryLanguageNotSupported, document.Status.DocumentError?.Kind);
        // The server's document stays Uploaded: it was uploaded but never translated.
        Assert.Equal(DocumentTranslationService.DocumentState.Uploaded, Service.Documents.Single().State);
    }

    [Fact]
    public void AFileTooLargeForAFreeUserShowsTheTooLargeDialogAndOnlyTheOthersArePending()
    {
        using var container = Container();
        var pending = container.Resolve<IPendingFilesViewModel>();
        string small = Path.Combine(root, "small.txt"), large = Path.Combine(root, "large.txt");
        File.WriteAllText(small, "Hello.");
        // 1024 * 1024 + 1 bytes is one byte past 1 MiB, and the free-user dialog must be shown for
        // that size.
        File.WriteAllBytes(large, new byte[1024 * 1024 + 1]);

        container.Resolve<IEventAggregator>().Publish(new TranslateFile([small, large]));

        Assert.True(container.Resolve<DisplayCalls>().Any(nameof(IDisplayFileTooLargeView.ShowGenericForFree)));
        // Only the small file may remain pending, so the large one was left out rather than
        // failing the whole drop.
        Assert.Equal([small], pending.PendingFiles.Select(file => file.FullFilename));
    }

    [Fact]
    public void APdfDroppedForTextRecognitionEndsInTheTranslatorsSourceText()
    {
        // The bridge records each call, so the test can see the recognized text handed to the
        // translator.
        var bridge = DialogsTests.Recording<ITranslatorBridge>.Create(out var bridgeCalls);
        var detector = new PdfPagesDetector();
        using var container = Container(extra: b =>
        {
            b.RegisterInstance(bridge);
            b.RegisterInstance<IPdfTextDetector>(detector);
        });
        // With the OCR strategy a dropped PDF goes to text recognition instead of the pending
        // files.
        container.Resolve<IUserPreferencesHandling>().PdfTranslateStrategy = PdfTranslateStrategy.Ocr;
        // Created with the main window's context and its document page.
        container.Resolve<IPdfTextDetectionViewModel>();
        var pending = container.Resolve<IPendingFilesViewModel>();
        string pdf = Path.Combine(root, "scan.pdf");
        File.WriteAllText(pdf, "%PDF-1.4");

        container.Resolve<IEventAggregator>().Publish(new DocumentFileDropped([pdf]));

        WaitFor(() => bridgeCalls.Count > 0);
        Assert.Equal((nameof(ITranslatorBridge.SetSourceTextAsync), "Text of scan.pdf"), (bridgeCalls[0].Method, bridgeCalls[0].Arguments[0]));
        // Read in the user's UI language, the options' default.
        Assert.Equal([CultureInfo.CurrentUICulture], detector.Languages);
        Assert.Empty(pending.PendingFiles);
        // Nothing was uploaded for document translation.
        Assert.Empty(Service.Documents);
    }

    [Fact]
    public void APdfForDocumentTranslationIsUploadedOnlyAfterTheUsersConsent()
    {
        // The first showing of the notice is answered with Cancel and the second with ConfirmOnce.
        var notice = new PdfNotice(PdfNoticeResponse.Cancel, PdfNoticeResponse.ConfirmOnce);
        using var container = Container(extra: b => b.RegisterInstance<IDisplayPdfNotice>(notice));
        container.Resolve<IUserPreferencesHandling>().PdfTranslateStrategy = PdfTranslateStrategy.DocumentTranslation;
        container.Resolve<IInstancePreferencesHandling>().DocTransSaveFolderStrategy = DocTransSaveFolderStrategy.SourceFolder;
        var page = container.Resolve<IDocumentTranslateViewModel>();
        var pending = container.Resolve<IPendingFilesViewModel>();
        var events = container.Resolve<IEventAggregator>();
        string pdf = Path.Combine(root, "contract.pdf");
        File.WriteAllText(pdf, "%PDF-1.4");

        events.Publish(new DocumentFileDropped([pdf]));
        // After the cancelled notice the PDF must not be pending.
        Assert.Empty(pending.PendingFiles);

        // The same file dropped again is confirmed this time, so it becomes pending.
        events.Publish(new DocumentFileDropped([pdf]));
        Assert.Equal([pdf], pending.PendingFiles.Select(file => file.FullFilename));
        // Clicked on the UI thread.
        container.Resolve<IHaveMainScheduler>().MainScheduler.Schedule(() => page.TranslateCommand.Execute(null));

        WaitFor(() => Service.Documents.Count == 1);
        // Both answers were used up; a third showing would make Dequeue throw.
        Assert.Empty(notice.Answers);
        // The strategy is already set in the preferences, so the choice dialog must never appear.
        Assert.False(container.Resolve<DisplayCalls>().Any(nameof(IDisplayPdfTranslateStrategyChoice.Show)));
    }

    [Fact]
    public void ATooLargePdfGoesOnWhenTheUserChoosesToExtractItsText()
    {
        using var container = Container(extra: b =>
        {
            b.RegisterInstance<IDisplayPdfNotice>(new PdfNotice(PdfNoticeResponse.ConfirmOnce));
            // Replaces the file-too-large dialog with one that presses the text extraction button.
            b.RegisterType<TextExtractingTooLargeView>().As<IDisplayFileTooLargeView>();
        });
        container.Resolve<IUserPreferencesHandling>().PdfTranslateStrategy = PdfTranslateStrategy.DocumentTranslation;
        var pending = container.Resolve<IPendingFilesViewModel>();
        string pdf = Path.Combine(root, "scan.pdf");
        using (var file = File.Create(pdf))
            file.SetLength(10 * 1024 * 1024 + 1);

        container.Resolve<IEventAggregator>().Publish(new DocumentFileDropped([pdf]));

        // The PDF still becomes pending after the text extraction answer.
        Assert.Equal([pdf], pending.PendingFiles.Select(file => file.FullFilename));
    }

    /// <summary>The PDF's file-too-large dialog, answered with its text extraction button.</summary>
    private sealed class TextExtractingTooLargeView(Func<DeepL.ViewModels.DocumentTranslation.FileSize.IFileTooLargePdfFreeViewModel> pdfForFree) : IDisplayFileTooLargeView
    {
        /// <summary>
        /// Resolves a new view model through the factory, runs its extract command and returns the
        /// answer that command set.
        /// </summary>
        public FileTooLargeAnswer ShowPdfForFree()
        {
            var viewModel = pdfForFree();
            viewModel.ExtractTextCommand.Execute(null);
            return viewModel.Answer;
        }
        /// <summary>
        /// Every other variant of the dialog cancels, so only the PDF-for-free path can let the
        /// file through.
        /// </summary>
        public FileTooLargeAnswer ShowPdfForPro() => FileTooLargeAnswer.Cancel;
        public FileTooLargeAnswer ShowGenericForFree() => FileTooLargeAnswer.Cancel;
        public FileTooLargeAnswer ShowGenericForPro() => FileTooLargeAnswer.Cancel;
        public FileTooLargeAnswer ShowUpgrade() => FileTooLargeAnswer.Cancel;
    }

    /// <summary>The privacy notice the user answers, one answer a time it is shown.</summary>
    private sealed class PdfNotice(params PdfNoticeResponse[] answers) : IDisplayPdfNotice
    {
        /// <summary>
        /// The queue keeps the answers in the order given to the constructor.
        /// </summary>
        public Queue<PdfNoticeResponse> Answers { get; } = new(answers);
        /// <summary>
        /// Each showing takes the next answer; Queue.Dequeue throws InvalidOperationException once
        /// the answers run out.
        /// </summary>
        public PdfNoticeResponse ShowDataPrivacyNotice() => Answers.Dequeue();
        public PdfSaveConfirmationResponse ShowSaveConfirmation() => PdfSaveConfirmationResponse.Continue;
        public void ShowPdfTeamRestrictionNotice() { }
        public PdfTeamAdminRestrictionResponse ShowPdfTeamAdminRestrictionNotice() => PdfTeamAdminRestrictionResponse.Cancel;
        public PdfWrittenAuthorizationRequiredResponse ShowPdfWrittenAuthorizationRequiredNotice() => PdfWrittenAuthorizationRequiredResponse.Cancel;
    }

    /// <summary>The App's text recognition (Windows' OCR): it reads one page from the file and keeps the languages it was given.</summary>
    private sealed class PdfPagesDetector : IPdfTextDetector
    {
        public List<CultureInfo> Languages { get; } = [];

        /// <summary>
        /// Records the requested languages and returns a one-page success whose only text is "Text
        /// of " followed by the file name; the file's content is never read.
        /// </summary>
        public Task<PdfTextDetectionResult> DetectTextFromPdfAsync(string pdfFilename, IEnumerable<CultureInfo> detectionLanguages, CancellationToken token = default)
        {
            Languages.AddRange(detectionLanguages);
            return Task.FromResult(PdfTextDetectionResult.Success(["Text of " + Path.GetFileName(pdfFilename)], 1, Languages, pdfFilename));
        }
    }

    /// <summary>
    /// Gives document translation the Pro service level for tests that need glossaries.
    /// </summary>
    private sealed class ProFeatures : ICurrentUserFeatures
    {
        public UserFeatures UserFeatures { get; } = new()
        {
            DocumentTranslation = new UserFeaturesDocumentTranslation { ServiceLevel = UserFeaturesServiceLevel.Pro },
        };

        /// <summary>
        /// Observable.Never emits nothing, so the features never change after the container has
        /// been resolved.
        /// </summary>
        public IObservable<UserFeatures> ObserveUserFeatureChanges => System.Reactive.Linq.Observable.Never<UserFeatures>();
    }
}
