/*
 * Presents the document translation screen: it turns the scheduler's documents into item view
 * models, starts translations for pending files, and handles open, cancel, retry and remove
 * requests on single documents. The constructor builds the bound Documents collection and wires
 * subscriptions to user, text, language and completion changes. It then starts loading saved
 * translations on a background scheduler and inserts them on the main scheduler. Each user action
 * publishes a statistic event before it acts on the scheduler, and the target folder and file name
 * are resolved from the save-folder preference. Dispose writes the scheduler's documents back to
 * storage before it tears down the subscriptions.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.DocumentTranslation.Messages;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Process;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.DocumentTranslation.Formality;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DynamicData;
using DynamicData.Binding;
using MrMeeseeks.ResXToViewModelGenerator;
using Unit = System.Reactive.Unit;
using DeepL.ViewModels.Helper;
using DeepL.Utilities;
using DeepL.Utilities.Constants;

namespace DeepL.ViewModels.DocumentTranslation;

internal sealed class DocumentTranslateViewModel : ViewModelBase, IDisposable, IDocumentTranslateViewModel, IContainerInstance
{
    private readonly IEventAggregator events;
    private readonly IHaveMainScheduler haveMainScheduler;
    private readonly IHaveBackgroundScheduler haveBackgroundScheduler;
    private readonly IDateTimeOffsetSource dateTime;
    private readonly ICurrentUser currentUser;
    private readonly IDocumentScheduler documentScheduler;
    private readonly IDisplayWritableFolderDialog displayWritableFolderDialog;
    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    private readonly ISavedDocumentTranslationsHandling savedDocumentTranslationsHandling;
    private readonly ILogger logger;
    private readonly IFormalitiesViewModel formalitiesViewModel;
    private readonly ISelectedTargetLanguageViewModel selectedTargetLanguageViewModel;
    private readonly ISelectedSourceLanguageViewModel selectedSourceLanguageViewModel;
    private readonly IPendingFilesViewModel pendingFilesViewModel;
    private readonly IGlossariesViewModel glossariesViewModel;
    private readonly IFileSystem fileSystem;
    private readonly IProcessHelper processHelper;
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    private bool isProAccount;
    private bool isLoading;

    public ReadOnlyObservableCollection<IDocumentViewModel> Documents { get; }
    
    /// <summary>
    /// Passes the shared constant through so the view can show it in the trial banner text.
    /// </summary>
    public int TryDeepLProDays => AppConstants.TryDeepLProDays;

    public ICommand TranslateCommand { get; }

    /// <summary>
    /// Fills the "{0}" placeholder of the localized button text with the selected target language's
    /// display name; for example, "Translate into {0}" with "German" gives "Translate into German".
    /// The constructor raises change notifications for this property when either input changes.
    /// </summary>
    public string TranslateButtonText => currentTextsViewModel.CurrentTexts.documents_startTranslation_button.Replace("{0}",
        selectedTargetLanguageViewModel.SelectedLanguage.DisplayName);
    
    public ICommand TryDeepLProCommand { get; }

    public ICommand OpenDocumentCommand { get; }

    public ICommand CancelDocumentTranslationCommand { get; }

    public ICommand RetryDocumentCommand { get; }

    public ICommand RemoveDocumentCommand { get; }
    
    public bool IsProAccount
    {
        get => isProAccount;
        private set
        {
            // Both banner flags depend on IsProAccount, so they are re-raised only when the value
            // actually changes.
            if (SetAndRaisePropertyChanged(ref isProAccount, value))
            {
                RaisePropertyChanged(nameof(ShowTryProBanner));
                RaisePropertyChanged(nameof(ShowTranslatedDocumentsTitle));
            }
        }
    }
    
    /// <summary>
    /// True for a pro account, and for any account once at least one document is listed; a free
    /// account with no documents hides the title.
    /// </summary>
    public bool ShowTranslatedDocumentsTitle => IsProAccount || Documents.Any();

    /// <summary>
    /// Shown only to non-pro accounts that have at least one document, so the upsell appears after
    /// a first use.
    /// </summary>
    public bool ShowTryProBanner => IsProAccount.Not() && Documents.Any();
    
    public bool IsLoading
    {
        get => isLoading;
        private set => SetAndRaisePropertyChanged(ref isLoading, value);
    }
    
    /// <summary>
    /// Owns every subscription made in the constructor and in LoadSavedDocuments, so one Dispose
    /// call ends all of them.
    /// </summary>
    private readonly CompositeDisposable disposables = [];

    public DocumentTranslateViewModel(IEventAggregator events,
                                      IHaveMainScheduler haveMainScheduler,
                                      IHaveBackgroundScheduler haveBackgroundScheduler,
                                      IDateTimeOffsetSource dateTime,
                                      ICurrentUser currentUser,
                                      IDocumentScheduler documentScheduler,
                                      IDisplayWritableFolderDialog displayWritableFolderDialog,
                                      Func<Document, IDocumentViewModel> documentViewModelFactory,
                                      IInstancePreferencesHandling instancePreferencesHandling,
                                      ISavedDocumentTranslationsHandling savedDocumentTranslationsHandling,
                                      IDisplayExternalSites displayExternalSites,
                                      IGlossariesViewModel glossariesViewModel,
                                      ICurrentTextsViewModel currentTextsViewModel,
                                      ISelectedTargetLanguageViewModel selectedTargetLanguageViewModel,
                                      ISelectedSourceLanguageViewModel selectedSourceLanguageViewModel,
                                      SelectedLanguagesDistinguisher selectedLanguagesDistinguisher,
                                      ILogger logger,
                                      IFormalitiesViewModel formalitiesViewModel,
                                      IPendingFilesViewModel pendingFilesViewModel,
                                      IFileSystem fileSystem,
                                      IProcessHelper processHelper)
    {
        this.currentTextsViewModel = currentTextsViewModel;
        this.events = events;
        this.haveMainScheduler = haveMainScheduler;
        this.haveBackgroundScheduler = haveBackgroundScheduler;
        this.dateTime = dateTime;
        this.currentUser = currentUser;
        this.documentScheduler = documentScheduler;
        this.displayWritableFolderDialog = displayWritableFolderDialog;
        this.instancePreferencesHandling = instancePreferencesHandling;
        this.savedDocumentTranslationsHandling = savedDocumentTranslationsHandling;
        this.logger = logger;
        this.glossariesViewModel = glossariesViewModel;
        this.formalitiesViewModel = formalitiesViewModel;
        this.selectedTargetLanguageViewModel = selectedTargetLanguageViewModel;
        this.selectedSourceLanguageViewModel = selectedSourceLanguageViewModel;
        this.pendingFilesViewModel = pendingFilesViewModel;
        this.fileSystem = fileSystem;
        this.processHelper = processHelper;
        
        // Mirrors the scheduler's document list as view models built by the factory. Bind assigns
        // the read-only collection as soon as the pipeline is built, which is why Documents can be
        // set right after. Each change re-raises the two flags that read Documents.Any().
        documentScheduler.Documents.ToObservableChangeSet()
                                   .Transform(documentViewModelFactory)
                                   .Bind(out var documentsViewModelsCollection)
                                   .Subscribe(_ =>
                                   {
                                       RaisePropertyChanged(nameof(ShowTranslatedDocumentsTitle));
                                       RaisePropertyChanged(nameof(ShowTryProBanner));
                                   })
                                   .DisposeLaterBy(disposables);
        
        Documents = documentsViewModelsCollection;
        
        // Records the click as a statistic before it opens the pro site with the
        // document-translation campaign.
        TryDeepLProCommand = new SimpleCommand(() =>
        {
            events.Publish(new DocumentTranslationStatistic(DocumentTranslationStatisticKind.TryDeepLProButtonClicked,
                                                            ViewOpenedKind.DocumentTranslation,
                                                            null));
            
            displayExternalSites.ShowProSite(UtmCampaign.DocTrans, ViewOpenedKind.DocumentTranslation);
        });

        TranslateCommand = new SimpleCommand(StartTranslation);

        OpenDocumentCommand = new SimpleCommand<IDocumentViewModel>(OnOpenDocument);

        CancelDocumentTranslationCommand = new SimpleCommand<IDocumentViewModel>(OnCancelDocumentTranslation);

        RetryDocumentCommand = new SimpleCommand<IDocumentViewModel>(OnRetryDocument);

        RemoveDocumentCommand = new SimpleCommand<IDocumentViewModel>(OnRemoveDocument);

        // User changes arrive on an arbitrary scheduler and are moved to the main scheduler before
        // IsProAccount is set, because its setter raises property-change notifications.
        currentUser.ObserveUserChanges.ObserveOn(haveMainScheduler.MainScheduler)
                   .Subscribe(u => IsProAccount = u.IsProAccount)
                   .DisposeLaterBy(disposables);
        
        // On each completed translation, publishes a success statistic with the file size read
        // from disk at that moment, the translated character count, the elapsed time and the
        // formality.
        events.Observe<DocumentTranslationCompleted>()
              .Subscribe(x =>
              {
                  var extensionWithoutPeriod = x.Document.ExtensionWithoutPeriod;
                  var targetLanguage = x.Document.TargetLanguage;
                  events.Publish(new DocumentTranslationStatistic(
                      DocumentTranslationStatisticKind.TranslationSucceeded,
                      ViewOpenedKind.DocumentTranslation,
                      new DocumentTranslationStatisticData(
                          extensionWithoutPeriod,
                          targetLanguage,
                          null,
                          fileSystem.GetFileSizeBytes(x.Document.FileName),
                          x.TranslatedCharacterCount,
                          x.ElapsedTranslationTimeMillis,
                          x.Document.Formality.ToStatisticFormality(),
                          null)));
              })
              .DisposeLaterBy(disposables);

        // TranslateButtonText is computed, so it must be re-announced both when the localized
        // texts change and when the target language changes.
        currentTextsViewModel.ObserveProperty(nameof(currentTextsViewModel.CurrentTexts))
                             .Subscribe(_ => RaisePropertyChanged(nameof(TranslateButtonText)))
                             .DisposeLaterBy(disposables);
        
        selectedTargetLanguageViewModel.ObserveProperty(nameof(selectedTargetLanguageViewModel.SelectedLanguage))
                             .Subscribe(_ => RaisePropertyChanged(nameof(TranslateButtonText)))
                             .DisposeLaterBy(disposables);
        
        // Runs last, after every field and subscription is in place, so documents inserted by the
        // load flow through the Documents pipeline above.
        LoadSavedDocuments();
    }

    /// <summary>
    /// The property pattern also fails when Status or DocumentError is null, so only a failed
    /// document whose error kind is TargetLanguageNotSupported matches.
    /// </summary>
    private static bool DocumentHasInvalidTargetLanguage(IDocumentViewModel document)
    {
        return document.Status is { Status: Status.Failed, DocumentError.Kind: DocumentErrorKind.TargetLanguageNotSupported };
    }

    /// <summary>
    /// Publishes the retry statistic with only the extension and target language filled in. The
    /// document is taken out of the scheduler before anything else, so it is never scheduled twice.
    /// </summary>
    private void OnRetryDocument(IDocumentViewModel document)
    {
        events.Publish(new DocumentTranslationStatistic(DocumentTranslationStatisticKind.TranslationRetried,
                                                        ViewOpenedKind.DocumentTranslation,
                                                        new DocumentTranslationStatisticData(document.ExtensionWithoutPeriod,
                                                                                             document.TargetLanguage,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null)));
        
        document.RemoveFromScheduler();
        // Retrying with an unsupported target language would fail again, so the file goes back to
        // the pending list for a new language choice and is not re-added.
        if (DocumentHasInvalidTargetLanguage(document))
        {
            pendingFilesViewModel.AddPendingFile(document.FileName);
            return;
        }

        var targetFolder = DetermineTargetFolder();
        // On cancel, the document has already been removed from the scheduler and is not re-added.
        if (targetFolder is null)
        {
            return; // user canceled
        }
        
        // A fresh target name is computed with the document's own target language. The target
        // folder may differ from the first run if the preference or the chosen folder changed.
        document.TargetFileName = DetermineFullTargetFilename(document.FileName, targetFolder, document.TargetLanguage);
        document.AddToScheduler();
    }

    /// <summary>
    /// Publishes the removal statistic, then drops the document from the scheduler; the Documents
    /// pipeline removes its view model.
    /// </summary>
    private void OnRemoveDocument(IDocumentViewModel document)
    {
        events.Publish(new DocumentTranslationStatistic(DocumentTranslationStatisticKind.DocumentRemoved,
                                                        ViewOpenedKind.DocumentTranslation,
                                                        new DocumentTranslationStatisticData(document.ExtensionWithoutPeriod,
                                                                                             document.TargetLanguage,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null)));
        document.RemoveFromScheduler();
    }

    /// <summary>
    /// Unlike remove, this asks the scheduler to cancel the running translation through the
    /// document view model.
    /// </summary>
    private void OnCancelDocumentTranslation(IDocumentViewModel document)
    {
        events.Publish(new DocumentTranslationStatistic(DocumentTranslationStatisticKind.TranslationCanceled,
                                                        ViewOpenedKind.DocumentTranslation,
                                                        new DocumentTranslationStatisticData(document.ExtensionWithoutPeriod,
                                                                                             document.TargetLanguage,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null,
                                                                                             null)));
        
        document.CancelFromScheduler();
    }

    /// <summary>
    /// Opens the translated output with the system's file handler. If the file is no longer at its
    /// recorded path, the item is switched to a failed status with the error kind
    /// TranslatedFileHasBeenMoved.
    /// </summary>
    private void OnOpenDocument(IDocumentViewModel document)
    {
        events.Publish(new DocumentTranslationStatistic(DocumentTranslationStatisticKind.TranslatedDocumentOpened,
                                                        ViewOpenedKind.DocumentTranslation));

        var filename = document.TargetFileName;
        if (fileSystem.IsFileExists(filename))
        {
            processHelper.OpenFile(filename);
        }
        else
        {
            document.Status = DocumentStatuses.Failed(string.Empty, string.Empty, DocumentErrorKind.TranslatedFileHasBeenMoved);
        }
    }

    /// <summary>
    /// The pending list is copied first because files are removed from it further down.
    /// </summary>
    private void StartTranslation()
    {
        var pendingFiles = pendingFilesViewModel.PendingFiles.ToArray();

        // One folder is resolved for the whole batch, so a single dialog covers all pending files;
        // a cancel leaves every file pending.
        var targetFolder = DetermineTargetFolder();
        if (targetFolder is null)
        {
            return; // user canceled
        }
        
        
        // The source language is null when none is selected, while a target language is assumed to
        // be selected.
        var sourceLanguage = selectedSourceLanguageViewModel.SelectedLanguage?.CultureInfo;
        var targetLanguage = selectedTargetLanguageViewModel.SelectedLanguage.CultureInfo;
        // Reads the pro flag from the current user rather than the cached field. The selected
        // formality is used only for pro accounts whose formality choice is visible; otherwise
        // Neutral is used.
        var formality = currentUser.User.IsProAccount && formalitiesViewModel.ShowFormality
                            ? formalitiesViewModel.SelectedFormality
                            : Formality.DocTransFormalityViewModel.Neutral;

        // Maps each new document back to the pending file it came from, so only the files the
        // scheduler accepts are cleared. Lookups depend on the equality of the Document instances
        // the scheduler returns.
        var documentBySourcefiles = new Dictionary<Models.DocumentTranslation.Document, PendingFileViewModel>();
        
        foreach (var pendingFile in pendingFiles)
        {
            var targetFilename = DetermineFullTargetFilename(pendingFile.FullFilename, targetFolder, targetLanguage);
            // Each document gets a new Guid. The creation time comes from the injected clock and
            // falls back to the local DateTimeOffset.Now when that source is null. The selected
            // glossary's termbase id is passed, or null when none is selected.
            var document = new Models.DocumentTranslation.Document(Guid.NewGuid(),
                                        pendingFile.FullFilename,
                                        sourceLanguage,
                                        targetLanguage,
                                        dateTime?.UtcNow ?? DateTimeOffset.Now,
                                        targetFilename,
                                        formality.ToModel(),
                                        glossariesViewModel.SelectedGlossary?.TermbaseId);
            
            documentBySourcefiles.Add(document, pendingFile);
        }
        
        // The scheduler returns the documents it actually added. Pending files for documents it
        // did not return stay in the pending list.
        var addedDocuments = documentScheduler.AddDocuments(documentBySourcefiles.Keys);

        foreach (var document in addedDocuments)
        {
            if (documentBySourcefiles.TryGetValue(document, out var pendingFile))
            {
                pendingFilesViewModel.RemovePendingFile(pendingFile);
            }
        }
        
        // Statistics cover only the accepted documents, not every pending file.
        SendDocumentTranslationStatistics(addedDocuments);
    }

    /// <summary>
    /// For a non-empty list, publishes one TranslationRequested statistic per document and then one
    /// amount statistic with the count. For example, three accepted files give three request events
    /// and one amount event of 3. An empty list publishes nothing.
    /// </summary>
    private void SendDocumentTranslationStatistics(IList<Models.DocumentTranslation.Document> addedDocuments)
    {
        if (addedDocuments.Any())
        {
            foreach (var document in addedDocuments)
            {
                var extensionWithoutPeriod = document.ExtensionWithoutPeriod;
                var targetLanguage = document.TargetLanguage;
                DocumentTranslationStatisticErrorKind? noError = default;
                // The glossary choice reflects the current selection, so every document in one
                // batch reports the same value.
                var glossaryChoice = DetermineGlossaryChoice();
                events.Publish(new DocumentTranslationStatistic(DocumentTranslationStatisticKind.TranslationRequested,
                                                                ViewOpenedKind.DocumentTranslation,
                                                                new DocumentTranslationStatisticData(
                                                                  extensionWithoutPeriod,
                                                                  targetLanguage,
                                                                  noError,
                                                                  fileSystem.GetFileSizeBytes(document.FileName),
                                                                  null,
                                                                  null,
                                                                  document.Formality.ToStatisticFormality(),
                                                                  glossaryChoice)));
            }

            events.Publish(new DocumentTranslationAmountStatistic(ViewOpenedKind.DocumentTranslation, addedDocuments.Count));
        }
    }

    /// <summary>
    /// Maps the glossary state to a statistic value: a selected glossary gives GlossaryUsed; with
    /// no selection, the value depends on whether any glossaries exist, giving NoGlossaryCreated
    /// when some do and NoGlossariesAvailable when none do.
    /// </summary>
    private DocumentTranslationGlossaryChoice? DetermineGlossaryChoice()
    {
        if (glossariesViewModel.SelectedGlossary is null)
        {
            return glossariesViewModel.HasGlossaries
                       ? DocumentTranslationGlossaryChoice.NoGlossaryCreated
                       : DocumentTranslationGlossaryChoice.NoGlossariesAvailable;
        }

        return DocumentTranslationGlossaryChoice.GlossaryUsed;
    }

    /// <summary>
    /// Determines the target folder for the translated documents.
    /// </summary>
    /// <returns>The targetFolder or null if the user canceled the dialog box.</returns>
    private string? DetermineTargetFolder()
    {
        var targetFolderSelectionStrategy = instancePreferencesHandling.DocTransSaveFolderStrategy;
        // The empty string is not null, so callers go on. DetermineFullTargetFilename then checks
        // the same preference and uses the source file's directory instead of this value.
        if (targetFolderSelectionStrategy == DocTransSaveFolderStrategy.SourceFolder)
        {
            return string.Empty; // store the translated document in the source folder
        }
        
        var targetFolder = DetermineUserSelectedTargetFolder(targetFolderSelectionStrategy);
        // A null or empty result from the chosen strategy becomes null, which both callers treat
        // as a cancel.
        if (!string.IsNullOrEmpty(targetFolder))
        {
            return targetFolder;
        }
        
        return null;
    }

    private string DetermineUserSelectedTargetFolder(DocTransSaveFolderStrategy targetFolderSelectionStrategy)
    {
        switch (targetFolderSelectionStrategy)
        {
            // Always shows the folder dialog without a preliminary question; closing it yields
            // null or empty, which counts as a cancel.
            case DocTransSaveFolderStrategy.AskAtEachTranslation:
                return displayWritableFolderDialog.Show(IDisplayWritableFolderDialog.AskFirst.No);
            case DocTransSaveFolderStrategy.AlwaysSaveInChosenFolder:
            {
                var targetFolder = instancePreferencesHandling.DocTransSaveFolder;
                // The saved folder is used as-is only if it exists and is writable. Otherwise the
                // dialog is shown with the old folder passed in and a question asked first.
                if (!fileSystem.IsDirectoryExists(targetFolder) || !fileSystem.IsDirectoryWritable(targetFolder))
                {
                    targetFolder = displayWritableFolderDialog.Show(IDisplayWritableFolderDialog.AskFirst.Yes, targetFolder);
                    if (!string.IsNullOrEmpty(targetFolder))
                    {
                        // When a new folder is picked, it is stored as the last selected folder
                        // and the strategy is written back as AlwaysSaveInChosenFolder.
                        instancePreferencesHandling.DocTransLastSelectedFolder = targetFolder;
                        instancePreferencesHandling.DocTransSaveFolderStrategy = DocTransSaveFolderStrategy.AlwaysSaveInChosenFolder;
                    }
                }

                return targetFolder;
            }
            // A value that names no strategy gives the empty string, which the caller takes as a
            // cancel.
            default:
                return string.Empty;
        }
    }

    private string DetermineFullTargetFilename(string sourceFile, string userSelectedTargetFolder, CultureInfo language)
    {
        // With the SourceFolder strategy, the output goes next to the source file.
        // GetDirectoryName can return null, for example for a root path, and that becomes the
        // empty string. Any other strategy uses the folder resolved by the caller.
        var folderOfSourceFile = instancePreferencesHandling.DocTransSaveFolderStrategy == DocTransSaveFolderStrategy.SourceFolder
                                     ? Path.GetDirectoryName(sourceFile) ?? string.Empty
                                     : userSelectedTargetFolder;

        // The final name is chosen by the shared helper, which receives the file system, the
        // folder, the source path and the target language.
        return DocumentTranslationHelper.DetermineUnusedFileName(fileSystem, folderOfSourceFile, sourceFile, language);
    }
    
    private void LoadSavedDocuments()
    {
        // Sets IsLoading on the main scheduler, runs the async load on the background scheduler,
        // and switches back to the main scheduler to insert the documents into the scheduler. Both
        // the error path and the completion path clear IsLoading; an error is logged and nothing
        // is inserted.
        Observable.Start(() => IsLoading = true, haveMainScheduler.MainScheduler)
                  .ObserveOn(haveBackgroundScheduler.BackgroundScheduler)
                  .SelectMany(_ => savedDocumentTranslationsHandling.LoadSavedDocumentsAsync())
                  .ObserveOn(haveMainScheduler.MainScheduler)
                  .Subscribe(documents => documentScheduler.InsertDocuments(documents), ex =>
                                                                  {
                                                                      logger.Error("Could not load saved document translations: {Exception}", ex);
                                                                      IsLoading = false;
                                                                  },
                         () => IsLoading = false)
                  .DisposeLaterBy(disposables);
    }

    private void SaveDocuments()
    {
        // Blocks the calling thread until the current document list has been saved. The list is
        // copied with ToList before the save call receives it.
        savedDocumentTranslationsHandling.SaveDocumentsAsync(documentScheduler.Documents.ToList())
                                         .ConfigureAwait(false)
                                         .GetAwaiter()
                                         .GetResult();
    }

    /// <summary>
    /// Saving runs before the subscriptions are disposed, while the scheduler's document list is
    /// still in use. A failed save throws out of Dispose before the subscriptions are released.
    /// </summary>
    public void Dispose()
    {
        SaveDocuments();
        disposables.Dispose();
    }
}
