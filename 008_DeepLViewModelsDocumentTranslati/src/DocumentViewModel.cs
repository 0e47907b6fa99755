/*
 * Presents one translation document to the UI and keeps its derived display state in step with the
 * document and the signed-in user. The constructor subscribes to changes in the document's Status,
 * DetectedSourceLanguage and TargetFileName, and to user changes. Each notification runs
 * UpdateStates, which asks the three mappers for progress state, button state and error text, then
 * recomputes the error flags the view uses to choose an error layout. Most properties read through
 * to the wrapped Document, and the scheduler methods pass that same Document on. Dispose ends
 * every subscription gathered in compositeDisposable.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Plans;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.DocumentTranslation.Display;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation
{
    [SuppressMessage(
        "Reliability",
        "CA2000: Object is disposed before all references are out of scope"
    )]
    internal sealed class DocumentViewModel : ViewModelBase, IDisposable, IDocumentViewModel
    {
        /// <summary>
        /// These are the delays between the three progress texts: the second text appears 15
        /// seconds after the first, and the third 15 seconds after that, 30 seconds in total.
        /// </summary>
        private static readonly TimeSpan secondTranslatingTextDelay = TimeSpan.FromSeconds(15);
        private static readonly TimeSpan thirdTranslatingTextDelay = TimeSpan.FromSeconds(15);
        /// <summary>
        /// Collects every subscription made in the constructor so Dispose can end them together.
        /// </summary>
        private readonly CompositeDisposable compositeDisposable = new CompositeDisposable();

        private readonly Document document;
        private readonly IDocumentTranslationErrorMessageMapper errorMessageMapper;
        private readonly IDocumentTranslationProgressStateMapper progressStateMapper;
        private readonly IDocumentTranslationButtonStateMapper buttonStateMapper;
        private readonly IDocumentTranslationPlanManager documentTranslationPlanManager;
        private readonly ICurrentDocumentTranslationPlan currentDocumentTranslationPlan;
        private readonly ILogger logger;
        private readonly IDocumentScheduler documentScheduler;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// These initial values last only until the constructor's UpdateStates call overwrites
        /// them.
        /// </summary>
        private DocumentTranslationProgressState progressState =
            DocumentTranslationProgressState.Done;

        private DocumentTranslationButtonState buttonState =
            DocumentTranslationButtonState.Open;

        private string errorMessage = string.Empty;
        private string translationProgressText = string.Empty;

        /// <summary>
        /// Null whenever the document has not failed or its code text could not be parsed.
        /// </summary>
        private int? detailedErrorCode;
        private bool isFileTooBigForUploadForFreeUserError;
        private bool isTooManyCharactersForFreeUserError;
        private bool isNormalError;
        private bool isInvalidTermbaseError;
        private bool isSmallGlossaryPopupOpen;
        private bool isFreeQuotaLimitReachedError;
        private Glossary.GlossaryViewModel? selectedGlossary;
        /// <summary>
        /// Holds the current user, replaced from ObserveUserChanges. UpdateStates reads this field
        /// directly rather than asking ICurrentUser.
        /// </summary>
        private IUser user;

        public DocumentViewModel(
            Document document,
            IDocumentTranslationErrorMessageMapper errorMessageMapper,
            IDocumentTranslationProgressStateMapper progressStateMapper,
            IDocumentTranslationButtonStateMapper buttonStateMapper,
            IDocumentTranslationPlanManager documentTranslationPlanManager,
            ICurrentDocumentTranslationPlan currentDocumentTranslationPlan,
            IDisplayExternalSites displayExternalSites,
            IHaveMainScheduler haveMainScheduler,
            ICurrentTextsViewModel currentTextsViewModel,
            ICurrentUser currentUser,
            ILogger logger,
            IDocumentScheduler documentScheduler,
            IFileSystem fileSystem
        )
        {
            CurrentTextsViewModel = currentTextsViewModel;
            this.document = document;
            this.errorMessageMapper = errorMessageMapper;
            Month = new Month(this.document.Time);
            this.progressStateMapper = progressStateMapper;
            this.buttonStateMapper = buttonStateMapper;
            this.logger = logger;
            this.documentScheduler = documentScheduler;
            this.fileSystem = fileSystem;
            this.documentTranslationPlanManager = documentTranslationPlanManager;
            this.currentDocumentTranslationPlan = currentDocumentTranslationPlan;

            // Three commands open the Pro site with different campaign values, one each for the
            // file-size, document-length and general-limit prompts.
            VisitDeepLProPageForSize = new SimpleCommand(
                () => displayExternalSites.ShowProSite(
                    UtmCampaign.ProSiteFileSize,
                    ViewOpenedKind.ProSitePopup
                )
            );

            VisitDeepLProPageForCharacters = new SimpleCommand(
                () => displayExternalSites.ShowProSite(
                    UtmCampaign.ProSiteDocumentLength,
                    ViewOpenedKind.ProSitePopup
                )
            );

            VisitDeepLProPage = new SimpleCommand(
                () => displayExternalSites.ShowProSite(
                    UtmCampaign.TranslateDocumentLimited,
                    ViewOpenedKind.ProSitePopup
                )
            );

            // A change to any of the three observed properties raises all three notifications and
            // recomputes every derived state, because the status drives all mapped values.
            this.document.ObserveProperty(
                    nameof(this.document.Status),
                    nameof(this.document.DetectedSourceLanguage),
                    nameof(this.document.TargetFileName)
                )
                .Subscribe(_ =>
                {
                    RaisePropertyChanged(nameof(this.Status));
                    RaisePropertyChanged(nameof(this.DetectedSourceLanguage));
                    RaisePropertyChanged(nameof(this.TargetFileName));
                    UpdateStates();
                })
                .DisposeLaterBy(compositeDisposable);

            // User changes are moved onto the main scheduler before being applied. The small
            // glossary popup is closed, and states are recomputed because the account type affects
            // the error flags.
            currentUser
                .ObserveUserChanges.ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe(change =>
                {
                    User = change;
                    IsSmallGlossaryPopupOpen = false;
                    UpdateStates();
                })
                .DisposeLaterBy(compositeDisposable);
            // The field must hold a user before the explicit UpdateStates call below, because that
            // call reads user.IsFreeAccount and user.IsAnonymous.
            user = currentUser.User;
            UpdateStates();

            // A text change (CurrentTexts) alters only the formatted size, so only FileSizeDisplay is
            // raised.
            CurrentTextsViewModel.ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts))
                .Subscribe(_ => RaisePropertyChanged(nameof(FileSizeDisplay)))
                .DisposeLaterBy(compositeDisposable);
        }

        public ICurrentTextsViewModel CurrentTextsViewModel { get; }

        public string FileName => document.FileName;

        /// <summary>
        /// The size is read from the file system on every get, using document.FileName as the path,
        /// so it is not cached.
        /// </summary>
        public string FileSizeDisplay
        {
            get
            {
                return CurrentTextsViewModel.FormatByteCount(fileSystem.GetFileSizeBytes(document.FileName), includeBytesInFormatting: true);
            }
        }

        /// <summary>
        /// The limit of the currently active plan for this extension, in whole MiB. The cast drops
        /// any fraction, e.g. 31457280 bytes gives 30.
        /// </summary>
        public int MaxAllowedFileSizeMiB
        {
            get
            {
                return (int)(currentDocumentTranslationPlan.CurrentDocumentTranslationPlan.GetAllowedFileSize(document.Extension) / 1024 / 1024);
            }
        }

        /// <summary>
        /// The same conversion, but always from the ProUltimate plan, whatever plan the user has.
        /// </summary>
        public int MaxAllowedFileSizeMiBForPro
        {
            get
            {
                return (int)(documentTranslationPlanManager.GetPlan(DocumentTranslationProduct.ProUltimate).GetAllowedFileSize(document.Extension) / 1024 / 1024);
            }
        }

        public string ExtensionWithoutPeriod => document.ExtensionWithoutPeriod;

        public CultureInfo TargetLanguage => document.TargetLanguage;

        public string TargetFileName
        {
            get => document.TargetFileName;
            // Writes through to the document; the TargetFileName subscription then raises the
            // change notification.
            set => document.TargetFileName = value;
        }

        public DateTimeOffset Time => document.Time;
        public Month Month { get; }

        public string DisplayName => document.DisplayName;

        public DocumentStatus Status
        {
            get => document.Status;
            // Assigning a status here updates the document, and the constructor's Status
            // subscription then reruns UpdateStates.
            set => document.Status = value;
        }

        public DocumentTranslationProgressState ProgressState
        {
            get => progressState;
            private set => SetAndRaisePropertyChanged(ref progressState, value);
        }

        public DocumentTranslationButtonState ButtonState
        {
            get => buttonState;
            private set => SetAndRaisePropertyChanged(ref buttonState, value);
        }

        public string ErrorMessage
        {
            get => errorMessage;
            private set => SetAndRaisePropertyChanged(ref errorMessage, value);
        }

        public int? DetailedErrorCode
        {
            get => detailedErrorCode;
            private set
            {
                // HasDetailedErrorCode is derived, so it is raised only when the code actually
                // changes.
                if (SetAndRaisePropertyChanged(ref detailedErrorCode, value))
                {
                    RaisePropertyChanged(nameof(HasDetailedErrorCode));
                }
            }
        }

        public bool HasDetailedErrorCode => DetailedErrorCode is not null;

        public bool IsFileTooBigForUploadForFreeUserError
        {
            get => isFileTooBigForUploadForFreeUserError;
            private set => SetAndRaisePropertyChanged(ref isFileTooBigForUploadForFreeUserError, value);
        }

        public bool IsTooManyCharactersForFreeUserError
        {
            get => isTooManyCharactersForFreeUserError;
            private set => SetAndRaisePropertyChanged(ref isTooManyCharactersForFreeUserError, value);
        }

        public bool IsNormalError
        {
            get => isNormalError;
            private set => SetAndRaisePropertyChanged(ref isNormalError, value);
        }

        public bool IsInvalidTermbaseError
        {
            get => isInvalidTermbaseError;
            private set => SetAndRaisePropertyChanged(ref isInvalidTermbaseError, value);
        }

        public bool IsFreeQuotaLimitReachedError
        {
            get => isFreeQuotaLimitReachedError;
            private set => SetAndRaisePropertyChanged(ref isFreeQuotaLimitReachedError, value);
        }

        public bool IsSmallGlossaryPopupOpen
        {
            get => isSmallGlossaryPopupOpen;
            set => SetAndRaisePropertyChanged(ref isSmallGlossaryPopupOpen, value);
        }

        public GlossaryViewModel? SelectedGlossary
        {
            get => selectedGlossary;
            set
            {
                if (SetAndRaisePropertyChanged(ref selectedGlossary, value))
                {
                    RaisePropertyChanged(nameof(IsGlossarySelected));
                }

                // The termbase id is written to the document on every assignment, even an
                // unchanged one. Any dictionary id is cleared, so an earlier dictionary id never
                // outlives a new selection.
                document.TermbaseId = value?.TermbaseId;
                document.TermbaseDictionaryId = null;
            }
        }
        
        public bool IsGlossarySelected => SelectedGlossary != null;

        public IUser User
        {
            get => user;
            private set
            {
                if (SetAndRaisePropertyChanged(ref user, value))
                {
                    RaisePropertyChanged(nameof(IsProAccount));
                }
            }
        }

        /// <summary>
        /// Evaluated from User on each get; the User setter raises this property's change.
        /// </summary>
        public bool IsProAccount => User.IsProAccount;
        public CultureInfo DetectedSourceLanguage => document.DetectedSourceLanguage;

        public ICommand VisitDeepLProPageForSize { get; }

        public ICommand VisitDeepLProPageForCharacters { get; }
        
        public ICommand VisitDeepLProPage { get; }

        public string TranslationProgressText
        {
            get => translationProgressText;
            private set => SetAndRaisePropertyChanged(ref translationProgressText, value);
        }
        
        /// <summary>
        /// The scheduler methods hand over the wrapped Document itself. Resulting state changes
        /// come back through its Status subscription.
        /// </summary>
        public void AddToScheduler() => 
            documentScheduler.AddDocument(document);

        public void RemoveFromScheduler() => 
            documentScheduler.RemoveDocument(document);

        public void CancelFromScheduler() => 
            documentScheduler.CancelDocument(document);

        private void UpdateStates()
        {
            // A detailed code is kept only for failed documents. A failed document with no error
            // object parses an empty string, which yields null.
            DetailedErrorCode = document.Status.Status != Models.DocumentTranslation.Status.Failed ? null
                : TryParseDetailedErrorCodeNumber(document.Status.DocumentError?.DetailedErrorCode ?? string.Empty);

            ProgressState = progressStateMapper.Map(document);
            // A status the mapper does not recognise is shown as Failed rather than left
            // unspecified.
            if (ProgressState == DocumentTranslationProgressState.Unspecified)
            {
                ProgressState = DocumentTranslationProgressState.Failed;
            }

            // Start texts if translating
            if (ProgressState == DocumentTranslationProgressState.Translating)
            {
                // Started without awaiting. Repeated Translating updates do not restart the
                // sequence, because the method runs only while the progress text is empty.
                StartTranslationTextChangesAsync().HandleException();
            }

            ButtonState = buttonStateMapper.Map(document);
            if (ButtonState == DocumentTranslationButtonState.Unspecified)
            {
                // A status the mapper does not recognise falls back to Remove, so the row still
                // offers an action.
                ButtonState = DocumentTranslationButtonState.Remove;
            }

            var newErrorMessage = errorMessageMapper.Map(document);
            // Example: a message "Translation failed" with code 100 becomes "Translation failed
            // (100)". For a document that has not failed, both the mapped message and the code are
            // empty, so ErrorMessage is cleared.
            ErrorMessage = HasDetailedErrorCode
                ? $"{newErrorMessage} ({DetailedErrorCode})"
                : newErrorMessage;

            // True only for a free or anonymous user whose failure is FileTooBig and whose file is
            // smaller than the ProUltimate limit. That limit is whole MiB times 1048576 bytes,
            // e.g. 30 MiB is 31457280 bytes.
            IsFileTooBigForUploadForFreeUserError = 
                (user.IsFreeAccount || user.IsAnonymous) &&
                fileSystem.GetFileSizeBytes(document.FileName) < MaxAllowedFileSizeMiBForPro * 1024 * 1024 &&
                document.Status is
                {
                    Status: Models.DocumentTranslation.Status.Failed,
                    DocumentError.Kind: DocumentErrorKind.FileTooBig
                };

            // The same user condition, for failures caused by too many characters; no size check
            // applies here.
            IsTooManyCharactersForFreeUserError =
                (user.IsFreeAccount || user.IsAnonymous) &&
                document.Status is
                {
                    Status: Models.DocumentTranslation.Status.Failed,
                    DocumentError.Kind: DocumentErrorKind.TooManyCharacters
                };

            // Both glossary-related failure kinds set this flag; it does not take part in
            // IsNormalError.
            IsInvalidTermbaseError =
                document.Status is
                {
                    Status: Models.DocumentTranslation.Status.Failed,
                    DocumentError.Kind: DocumentErrorKind.InvalidGlossary or DocumentErrorKind.GlossaryLanguageNotSupported
                };

            IsFreeQuotaLimitReachedError =
                document.Status is
                {
                    Status: Models.DocumentTranslation.Status.Failed,
                    DocumentError.Kind: DocumentErrorKind.QuotaExceeded
                };

            // The generic error layout applies whenever none of these three flags is set,
            // including when the document has not failed at all.
            IsNormalError = !IsFileTooBigForUploadForFreeUserError &&
                            !IsTooManyCharactersForFreeUserError &&
                            !IsFreeQuotaLimitReachedError;
        }

        /// <summary>
        /// Try Parsing "100_CONTENT_MOC"
        /// </summary>
        private int? TryParseDetailedErrorCodeNumber(string detailedErrorCodeString)
        {
            // The text before the first underscore is taken as the number, so "100_CONTENT_MOC"
            // gives 100; a string with no underscore is parsed whole.
            try
            {
                var strings = detailedErrorCodeString.Split('_');
                return int.Parse(strings[0]);
            }
            catch (FormatException)
            {
                // A prefix that is not a number, including an empty string, returns null without
                // logging.
                return null;
            }
            catch (Exception e)
            {
                // Any other failure, such as a number too large for int, is logged before null is
                // returned.
                logger.Warning(
                    "Could not extract detail error code from text '{Text}': {Exception}",
                    detailedErrorCodeString, e
                );
                return null;
            }
        }


        private async Task StartTranslationTextChangesAsync()
        {
            // Only execute once
            if (string.IsNullOrWhiteSpace(TranslationProgressText))
            {
                // Texts are read at each step, so a language change during a delay affects the
                // later texts. The progress text is never reset to empty, so this sequence runs at
                // most once per view model.
                TranslationProgressText = CurrentTextsViewModel.CurrentTexts.doctrans_translating;
                await Task.Delay(secondTranslatingTextDelay);
                TranslationProgressText = CurrentTextsViewModel.CurrentTexts.doctrans_translating_long;
                await Task.Delay(thirdTranslatingTextDelay);
                TranslationProgressText = CurrentTextsViewModel.CurrentTexts.doctrans_translating_veryLong;
            }
        }

        /// <summary>
        /// Ends the document, user and text subscriptions; the wrapped document itself is not
        /// disposed here.
        /// </summary>
        public void Dispose() => compositeDisposable.Dispose();
    }
}
