/*
 * Listens on the event aggregator for dropped files and translate requests and passes their paths,
 * one batch at a time, into ReactToNewFilesAsync. It also switches the main window page for
 * document-translation and PDF OCR requests, and publishes a usage statistic for each dropped
 * file. The private helpers check a batch against the current plan's size limits. They report each
 * oversized file as a failed statistic, show the dialog that fits the user's account, and return
 * the files that may still be translated. Every subscription is held in one CompositeDisposable,
 * which Dispose releases.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.DocumentTranslation.Plans;
using DeepL.Models.Messages;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using DeepL.ViewModels.DocumentTranslation.Pdf;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Messages;

namespace DeepL.ViewModels.DocumentTranslation;

public sealed partial class DocumentFileHandling : IDisposable
{
    /// <summary>
    /// Holds every subscription made in the constructor, so a single Dispose ends all event
    /// handling.
    /// </summary>
    private readonly CompositeDisposable compositeDisposable = new();
    private readonly IMainWindowStateViewModel mainWindowStateViewModel;
    private readonly IEventAggregator events;
    private readonly IDocumentTranslationPlanManager documentTranslationPlanManager;
    private readonly ICurrentDocumentTranslationPlan currentDocumentTranslationPlan;
    private readonly ICurrentUser currentUser;
    private readonly IDisplayFileTooLargeView displayFileTooLargeView;
    private readonly IFileSystem fileSystem;
    private readonly IUserPreferencesHandling userPreferencesHandling;
    private readonly IDisplayPdfTranslateStrategyChoice displayPdfTranslateStrategyChoice;
    private readonly IPrivacyPolicyConfirm privacyPolicyConfirm;

    public DocumentFileHandling(IEventAggregator events, IMainWindowStateViewModel mainWindowStateViewModel,
        IDocumentTranslationPlanManager documentTranslationPlanManager,
        ICurrentDocumentTranslationPlan currentDocumentTranslationPlan,
        IHaveMainScheduler haveMainScheduler,
        ISwitchMainWindowPage switchMainWindowPage, ICurrentUser currentUser, IDisplayFileTooLargeView displayFileTooLargeView,
        IFileSystem fileSystem, IUserPreferencesHandling userPreferencesHandling,
        IDisplayPdfTranslateStrategyChoice displayPdfTranslateStrategyChoice, IPrivacyPolicyConfirm privacyPolicyConfirm)
    {
        this.userPreferencesHandling = userPreferencesHandling;
        this.displayPdfTranslateStrategyChoice = displayPdfTranslateStrategyChoice;
        this.privacyPolicyConfirm = privacyPolicyConfirm;
        this.mainWindowStateViewModel = mainWindowStateViewModel;
        this.events = events;
        this.documentTranslationPlanManager = documentTranslationPlanManager;
        this.currentDocumentTranslationPlan = currentDocumentTranslationPlan;
        this.currentUser = currentUser;
        this.displayFileTooLargeView = displayFileTooLargeView;
        this.fileSystem = fileSystem;

        // Dropped files and files sent for translation share one path into ReactToNewFilesAsync, one
        // batch after the other; unlike the page switches below, this subscription is not moved to
        // the main scheduler.
        events.Observe<DocumentFileDropped>()
            .Select(drop => drop.Filepaths)
            .Merge(events.Observe<TranslateFile>()
                .Select(translate => translate.Filepaths))
            .Select(filepaths => Observable.FromAsync(() => ReactToNewFilesAsync(filepaths)))
            .Concat()
            .Subscribe()
            .DisposeLaterBy(compositeDisposable);

        // Page switches are observed on the main scheduler, so SwitchPage runs there whichever
        // thread published the event.
        events.Observe<DocumentTranslateFile>()
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => switchMainWindowPage.SwitchPage(MainWindowPage.DocumentTranslation))
            .DisposeLaterBy(compositeDisposable);

        events.Observe<OcrPdfFile>()
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => switchMainWindowPage.SwitchPage(MainWindowPage.PdfOcr))
            .DisposeLaterBy(compositeDisposable);

        // This is a second, independent subscription to DocumentFileDropped, used only for
        // statistics. SelectMany flattens a drop so each path gets its own statistic, and the
        // selected tab is read as each path is handled.
        events
            .Observe<DocumentFileDropped>()
            .SelectMany(fileDrop => fileDrop.Filepaths)
            .Subscribe(filepath =>
            {
                var extension = filepath.GetExtension();
                // Any tab not listed here falls through to MinimizedWindow.
                var viewOpenedKind = (mainWindowStateViewModel.SelectedTab) switch
                {
                    MainWindowTab.Translator => ViewOpenedKind.TextTranslation,
                    MainWindowTab.Lame => ViewOpenedKind.LwL,
                    MainWindowTab.Glossaries => ViewOpenedKind.DocumentTranslationGlossaries,
                    MainWindowTab.DocumentTranslation => ViewOpenedKind.DocumentTranslation,
                    MainWindowTab.PdfOcr => ViewOpenedKind.PdfOcr,
                    _ => ViewOpenedKind.MinimizedWindow
                };

                // PDF drops get their own statistic type. Every other extension is reported as a
                // document translation statistic.
                if (extension.Equals(DocumentFileExtensions.Pdf))
                {
                    events.Publish(new PdfFileDroppedStatistic(viewOpenedKind));
                }
                else
                {
                    // A drop onto the document translation tab is counted as ButtonOpenFile; a
                    // drop anywhere else is counted as FileDropped. Only the extension is filled
                    // in the data.
                    var documentTranslationStatistic = new DocumentTranslationStatistic(
                        viewOpenedKind == ViewOpenedKind.DocumentTranslation
                            ? DocumentTranslationStatisticKind.ButtonOpenFile
                            : DocumentTranslationStatisticKind.FileDropped,
                        viewOpenedKind,
                        new DocumentTranslationStatisticData(extension, null, null, null, null, null, null,
                            null, null));

                    events.Publish(documentTranslationStatistic);
                }
            })
            .DisposeLaterBy(compositeDisposable);
    }

    /// <summary>
    /// FurtherProcessing is true only when the user accepts pay-as-you-go for a single oversized
    /// PDF. When no file is too large, it stays false while FilesToTranslate holds every input
    /// file. Example: three files, one oversized, free user: the generic dialog is shown, two files
    /// are returned, and FurtherProcessing is false.
    /// </summary>
    private (bool FurtherProcessing, IList<string> FilesToTranslate) CheckForTooBigFiles(
        IList<string> filesToCheck, IUser user)
    {
        // Exactly one file is required, so two PDFs are treated like any other multi-file batch.
        var isSinglePdfFile = filesToCheck.Count == 1
                              && filesToCheck[0].GetExtension() == DocumentFileExtensions.Pdf;
        var tooBigFiles = DetermineTooBigFiles(filesToCheck);
        var pass = false;
        var filesToTranslate = new List<string>();

        var isUsingAnAccount = user.UsingAnAccount;
        var isUsingFreeAccount = user.IsFreeAccount;

        if (tooBigFiles.Any())
        {
            SendFailedDocumentTranslationStatistic(tooBigFiles);
            // Users without an account take the same path as free accounts.
            if (!isUsingAnAccount || isUsingFreeAccount)
            {
                pass = HandleFreeAccounts(filesToCheck, isSinglePdfFile, tooBigFiles, ref filesToTranslate);
            }
            else
            {
                pass = HandleProAccounts(filesToCheck, user, isSinglePdfFile, tooBigFiles, ref filesToTranslate);
            }
        }
        else
        {
            filesToTranslate.AddRange(filesToCheck);
        }

        return (pass, filesToTranslate);
    }

    /// <summary>
    /// For paying accounts, only a single PDF with a PayAsYouGo answer adds files. In the upgrade
    /// and generic cases the list stays empty, so none of the batch is kept, not even files under
    /// the limit.
    /// </summary>
    private bool HandleProAccounts(IList<string> filesToCheck, IUser user,
        bool isSinglePdfFile, IList<string> tooBigFiles, ref List<string> filesToTranslate)
    {
        var pass = false;
        if (isSinglePdfFile)
        {
            var answer = displayFileTooLargeView.ShowPdfForPro();
            if (answer == FileTooLargeAnswer.PayAsYouGo)
            {
                pass = true;
                filesToTranslate.AddRange(filesToCheck);
            }
        }
        else if (CanUpgradeFromStarterToUltimate(user, tooBigFiles))
        {
            displayFileTooLargeView.ShowUpgrade();
        }
        else
        {
            displayFileTooLargeView.ShowGenericForPro();
        }

        return pass;
    }

    /// <summary>
    /// Unlike the paying-account path, a multi-file batch here keeps the files under the limit and
    /// drops only the oversized ones.
    /// </summary>
    private bool HandleFreeAccounts(IList<string> filesToCheck,
        bool isSinglePdfFile, IList<string> tooBigFiles, ref List<string> filesToTranslate)
    {
        var pass = false;

        if (isSinglePdfFile)
        {
            var answer = displayFileTooLargeView.ShowPdfForFree();
            if (answer == FileTooLargeAnswer.PayAsYouGo)
            {
                pass = true;
                filesToTranslate.AddRange(filesToCheck);
            }
        }
        else
        {
            displayFileTooLargeView.ShowGenericForFree();
            filesToTranslate.AddRange(filesToCheck.Except(tooBigFiles));
        }

        return pass;
    }

    /// <summary>
    /// Each file's limit comes from the current plan for that file's extension, and its size is
    /// read from the file system. A file counts as too big only when it is strictly larger than the
    /// limit, so a file exactly at the limit passes.
    /// </summary>
    private IList<string> DetermineTooBigFiles(IEnumerable<string> files)
    {
        return files
            .Select(file => new { file, extension = file.GetExtension() })
            .Select(u => new { u, maxSizeInBytes = currentDocumentTranslationPlan.CurrentDocumentTranslationPlan.GetAllowedFileSize(u.extension) })
            .Select(u => new { u, currentSizeBytes = fileSystem.GetFileSizeBytes(u.u.file) })
            .Where(u => u.currentSizeBytes > u.u.maxSizeInBytes)
            .Select(u => u.u.u.file)
            .ToList();
    }

    /// <summary>
    /// Returns true only for UsageBased or Starter account products. It needs at least one
    /// oversized .docx or .pptx file whose size lies strictly between the ProStarter and
    /// ProUltimate limits. Example: with limits of 10 and 30 units, a 20-unit file qualifies, but a
    /// file of exactly 30 does not.
    /// </summary>
    private bool CanUpgradeFromStarterToUltimate(IUser user, IList<string> tooBigFiles)
    {
        if (user is not null
            && user.UsingAnAccount
            && user.AccountProduct is AccountProduct.UsageBased or AccountProduct.Starter)
        {
            var candidates = tooBigFiles
                .Where(file => file.GetExtension() == DocumentFileExtensions.Docx || file.GetExtension() == DocumentFileExtensions.Pptx)
                .ToList();

            // Both bounds use the .docx limit of each plan, so .pptx candidates are measured
            // against .docx limits as well.
            var minSizeBytes = documentTranslationPlanManager
                .GetPlan(DocumentTranslationProduct.ProStarter)
                .GetAllowedFileSize(DocumentFileExtensions.Docx);

            var maxSizeBytes = documentTranslationPlanManager
                .GetPlan(DocumentTranslationProduct.ProUltimate)
                .GetAllowedFileSize(DocumentFileExtensions.Docx);

            return candidates
                .Select(file => fileSystem.GetFileSizeBytes(file))
                .Any(size => size > minSizeBytes && size < maxSizeBytes);
        }

        return false;
    }

    /// <summary>
    /// Publishes one FailedFileSize statistic per oversized file, carrying its extension, the
    /// FileTooBig error and its byte size. The view kind is always MinimizedWindow, whatever tab is
    /// open.
    /// </summary>
    private void SendFailedDocumentTranslationStatistic(IEnumerable<string> tooLargeFiles)
    {
        foreach (var file in tooLargeFiles)
        {
            var data = new DocumentTranslationStatisticData(file.GetExtension(), null,
                DocumentTranslationStatisticErrorKind.FileTooBig,
                fileSystem.GetFileSizeBytes(file), null, null, null, null, null);

            var statistic =
                new DocumentTranslationStatistic(DocumentTranslationStatisticKind.FailedFileSize,
                    ViewOpenedKind.MinimizedWindow, data);

            events.Publish(statistic);
        }
    }

    public void Dispose()
    {
        compositeDisposable.Dispose();
    }

    /// <summary>
    /// Passes the full filename to the current plan's IsFileAllowed check rather than an extracted
    /// extension.
    /// </summary>
    private bool IsFileExtensionAllowed(string filename)
    {
        return currentDocumentTranslationPlan.CurrentDocumentTranslationPlan.IsFileAllowed(filename);
    }
}
