/*
 * Decides whether a PDF translation may go ahead and returns the outcome as an
 * AskForConfirmationResult. It checks the user's PDF feature status and, where needed, shows
 * consent or restriction dialogs. AskUserForDataPrivacyConfirm is the entry point: logged-out
 * users get the privacy notice directly, and logged-in users are routed by the status from
 * IPdfApprovalService. Team membership comes from the current user or, failing that, from document
 * quotas. Every dialog publishes a view-opened statistic before it is shown and a button statistic
 * after it. Account consent is saved or undone through the approval service, and login changes
 * re-raise IsLoggedIn for bindings.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DeepL.Models.Account;
using DeepL.Models.Oidc.Api;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Notifications;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.Pdf
{
    public class PdfDocumentTranslateViewModel : ViewModelBase, IPrivacyPolicyConfirm
    {
        private readonly ILoginFacade loginFacade;
        private readonly IDisplayPdfNotice displayPdfNotice;
        private readonly IPdfApprovalService pdfApprovalService;
        private readonly IDocumentTranslate documentTranslate;
        private readonly ILogger logger;
        private readonly IEventPublisher eventPublisher;
        private readonly IDisplayExternalSites displayExternalSites;

        private bool isSavingConsent;
        public ICurrentTextsViewModel CurrentTextsViewModel { get; }

        public ICommand ShowPrivacyPolicyCommand { get; }
        public ICommand ShowTranslationSettingsCommand { get; }

        /// <summary>
        /// True only while SavePdfFeatureAccountConsentAsync awaits the service. The private setter
        /// raises change notifications so bindings can follow the save.
        /// </summary>
        public bool IsSavingConsent
        {
            get => isSavingConsent;
            private set => SetAndRaisePropertyChanged(ref isSavingConsent, value);
        }

        /// <summary>
        /// Read from the login facade on every access. It has no backing field, so
        /// OnCurrentUserChanged raises its change notification.
        /// </summary>
        public bool IsLoggedIn => loginFacade.CurrentUser.IsLoggedIn;

        public PdfDocumentTranslateViewModel(ILoginFacade loginFacade,
                                             IDisplayPdfNotice displayPdfNotice,
                                             IPdfApprovalService pdfApprovalService,
                                             IDocumentTranslate documentTranslate,
                                             ILogger logger,
                                             IEventPublisher eventPublisher,
                                             IDisplayExternalSites displayExternalSites,
                                             ICurrentTextsViewModel currentTextsViewModel)
        {
            this.loginFacade = loginFacade;
            this.displayPdfNotice = displayPdfNotice;
            this.pdfApprovalService = pdfApprovalService;
            this.documentTranslate = documentTranslate;
            this.logger = logger;
            this.eventPublisher = eventPublisher;
            this.displayExternalSites = displayExternalSites;
            CurrentTextsViewModel = currentTextsViewModel;
            ShowPrivacyPolicyCommand = new SimpleCommand(displayExternalSites.ShowPrivacyPolicySite);
            // The translation settings are a page of the account.
            ShowTranslationSettingsCommand = new SimpleCommand(() => displayExternalSites.ShowAccountPage(null));
            // Keeps IsLoggedIn bindings current as the user logs in or out.
            loginFacade.ObserveUserChanges.Subscribe(OnCurrentUserChanged);
        }

        /// <summary>
        /// Logged-out users skip the status query. For logged-in users, FeatureEnabled needs no
        /// dialog and FeatureDisabled shows the consent notice. The two restriction statuses show
        /// notices that mostly end in Cancelled, and any other status cancels. If the query or
        /// anything awaited in a branch throws, the error is logged and translation continues
        /// without approval.
        /// </summary>
        public async Task<AskForConfirmationResult> AskUserForDataPrivacyConfirm()
        {
            if (!IsLoggedIn)
            {
                return AskFreeUserForDataPrivacyConfirm();
            }

            try
            {
                PdfFeatureStatus pdfFeatureStatus = await pdfApprovalService.GetPdfFeatureStatusAsync();
                switch (pdfFeatureStatus)
                {
                    case PdfFeatureStatus.FeatureEnabled:
                        return AskForConfirmationResult.NoNeedToConfirm;
                    case PdfFeatureStatus.FeatureDisabled:
                        return AskProUserForDataPrivacyConfirm();
                    case PdfFeatureStatus.TeamMemberApprovalRequired:
                        return await ShowMissingTeamApproval();
                    // Members see the ask-your-admin notice. Admins, non-members and an Unknown
                    // team status all see the written-authorization notice.
                    case PdfFeatureStatus.WrittenAuthorizationRequired:
                        return await DetermineUserTeamStatusAsync() == TeamStatus.TeamMember
                            ? ShowMissingTeamApprovalForMember()
                            : ShowMissingNda();
                    default:
                        return AskForConfirmationResult.Cancelled;
                }
            }
            catch (Exception ex)
            {
                logger.Warning("Could not get status of pdf confirmation: {Exception}", ex);
                return AskForConfirmationResult.ContinueWithoutPoliciesApprovalDueToUnexpectedError;
            }
        }

        /// <summary>
        /// Any response other than Cancel, ConfirmSaved included, yields ConfirmedOnce. No
        /// save-confirmation step follows.
        /// </summary>
        private AskForConfirmationResult AskFreeUserForDataPrivacyConfirm()
        {
            SendPdfConsentDialogStatistic();
            bool confirmed = displayPdfNotice.ShowDataPrivacyNotice() != PdfNoticeResponse.Cancel;
            if (!confirmed)
            {
                SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.MaybeLater);
            }
            else
            {
                SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.ConfirmWaiting);
            }
            return !confirmed ? AskForConfirmationResult.Cancelled : AskForConfirmationResult.ConfirmedOnce;
        }

        /// <summary>
        /// Returns Cancelled only for Cancel. Every other response yields ConfirmedOnce, even after
        /// Undo, and so does a value the switch does not list, which sends no button statistic.
        /// </summary>
        private AskForConfirmationResult AskProUserForDataPrivacyConfirm()
        {
            SendPdfConsentDialogStatistic();
            PdfNoticeResponse response = displayPdfNotice.ShowDataPrivacyNotice();
            switch (response)
            {
                case PdfNoticeResponse.ConfirmOnce:
                    SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.ConfirmWaiting);
                    break;
                case PdfNoticeResponse.Cancel:
                    SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.DoesNotConfirm);
                    break;
                case PdfNoticeResponse.ConfirmSaved:
                // ConfirmFailed is treated like ConfirmSaved, so the user is still offered Undo.
                case PdfNoticeResponse.ConfirmFailed:
                    SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.ConfirmAUser);
                    PdfSaveConfirmationResponse saveResponse = displayPdfNotice.ShowSaveConfirmation();
                    switch (saveResponse)
                    {
                        case PdfSaveConfirmationResponse.Undo:
                            SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.Undo);
                            // Not awaited: the revoke runs in the background while this method
                            // returns ConfirmedOnce.
                            UndoPdfFeatureAccountConsent();
                            break;
                        case PdfSaveConfirmationResponse.Continue:
                            SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.Continue);
                            break;
                    }
                    break;
            }
            return response == PdfNoticeResponse.Cancel ? AskForConfirmationResult.Cancelled : AskForConfirmationResult.ConfirmedOnce;
        }
        
        /// <summary>
        /// Only TeamMember and TeamAdmin have a dialog. Any other status is logged and translation
        /// continues without approval instead of being cancelled. The quota fallback never yields
        /// TeamAdmin, so the admin dialog needs a team status on the current user.
        /// </summary>
        private async Task<AskForConfirmationResult> ShowMissingTeamApproval()
        {
            TeamStatus teamStatus = await DetermineUserTeamStatusAsync();
            switch (teamStatus)
            {
                case TeamStatus.TeamMember:
                    return ShowMissingTeamApprovalForMember();
                case TeamStatus.TeamAdmin:
                    return ShowMissingTeamApprovalForAdmin();
            }
            logger.Warning("Unknown team status {Status} for privacy approval", teamStatus);
            return AskForConfirmationResult.ContinueWithoutPoliciesApprovalDueToUnexpectedError;
        }

        /// <summary>
        /// Always returns Cancelled, even after opening translation settings, so the current
        /// translation does not proceed either way.
        /// </summary>
        private AskForConfirmationResult ShowMissingTeamApprovalForAdmin()
        {
            SendPdfConsentDialogStatistic();
            PdfTeamAdminRestrictionResponse response = displayPdfNotice.ShowPdfTeamAdminRestrictionNotice();
            switch (response)
            {
                case PdfTeamAdminRestrictionResponse.VisitTranslationSettings:
                    SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.GoToTranslationSettings);
                    // Runs the same action as the bound command, opening the account page with no
                    // argument.
                    ShowTranslationSettingsCommand.Execute(null);
                    break;
                case PdfTeamAdminRestrictionResponse.Cancel:
                    SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.CancelPdfTranslation);
                    break;
            }
            return AskForConfirmationResult.Cancelled;
        }

        /// <summary>
        /// The notice offers no choice, so AskTeamAdmin is always recorded and the result is always
        /// Cancelled.
        /// </summary>
        private AskForConfirmationResult ShowMissingTeamApprovalForMember()
        {
            SendPdfConsentDialogStatistic();
            displayPdfNotice.ShowPdfTeamRestrictionNotice();
            SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.AskTeamAdmin);
            return AskForConfirmationResult.Cancelled;
        }

        /// <summary>
        /// Always returns Cancelled, whether or not the sales site was opened first.
        /// </summary>
        private AskForConfirmationResult ShowMissingNda()
        {
            SendPdfConsentDialogStatistic();
            PdfWrittenAuthorizationRequiredResponse response = displayPdfNotice.ShowPdfWrittenAuthorizationRequiredNotice();
            switch (response)
            {
                case PdfWrittenAuthorizationRequiredResponse.VisitSalesPage:
                    SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.VisitSalesPage);
                    displayExternalSites.ShowSalesSite();
                    break;
                case PdfWrittenAuthorizationRequiredResponse.Cancel:
                    SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton.MaybeLaterSales);
                    break;
            }
            return AskForConfirmationResult.Cancelled;
        }
        
        /// <summary>
        /// Uses the current user's team status when it is known. Otherwise it falls back to the
        /// quota lookup, which can itself return Unknown.
        /// </summary>
        private async Task<TeamStatus> DetermineUserTeamStatusAsync()
        {
            TeamStatus teamStatus;
            if (loginFacade.CurrentUser is IUserWithIdentity {TeamStatus: var currentUserTeamStatus} && currentUserTeamStatus != TeamStatus.Unknown)
            {
                teamStatus = currentUserTeamStatus;
            }
            else
            {
                teamStatus = await DetermineUserTeamStatusViaQuotasAsync();
            }
            return teamStatus;
        }

        private async Task<TeamStatus> DetermineUserTeamStatusViaQuotasAsync()
        {
            try
            {
                // Only team accounts have a team document limit; quotas do not tell admins from
                // members.
                Quotas quotas = await documentTranslate.GetQuotasAsync();
                // Example: a team document limit of 0 gives NotInTeam, and any positive limit such
                // as 5 gives TeamMember.
                return quotas.TeamDocumentQuotaLimit > 0 ? TeamStatus.TeamMember : TeamStatus.NotInTeam;
            }
            catch (Exception ex)
            {
                logger.Warning("Could not determine team status via quotas: {Exception}", ex);
                // Under WrittenAuthorizationRequired, Unknown leads to the written-authorization
                // notice. Under TeamMemberApprovalRequired it leads to continuing without
                // approval.
                return TeamStatus.Unknown;
            }
        }

        /// <summary>
        /// Logged-out users have no account consent, so nothing is revoked. Failures surface only
        /// through the handler: a log entry and a user notification.
        /// </summary>
        private void UndoPdfFeatureAccountConsent()
        {
            if (!IsLoggedIn)
            {
                return;
            }
            pdfApprovalService.SetPdfFeatureAccountConsentAsync(accountConsent: false)
                .HandleException(ex =>
                {
                    logger.Warning("Exception during undoing pdf feature account consent: {Exception}", ex);
                    eventPublisher.Publish(new Notification(CurrentTextsViewModel.CurrentTexts.doctrans_pdf_saved_fail));
                });
        }

        /// <summary>
        /// IsSavingConsent is set for the length of the request and cleared in finally, even on
        /// failure or cancellation. Exceptions are logged and rethrown to the caller.
        /// ConfigureAwait(false) means the finally block and its change notification may run off
        /// the calling context.
        /// </summary>
        public async Task SavePdfFeatureAccountConsentAsync(CancellationToken token = default)
        {
            if (!IsLoggedIn)
            {
                return;
            }
            try
            {
                IsSavingConsent = true;
                await pdfApprovalService.SetPdfFeatureAccountConsentAsync(accountConsent: true, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Warning("Exception during saving pdf feature account consent: {Exception}", ex);
                throw;
            }
            finally
            {
                IsSavingConsent = false;
            }
        }

        /// <summary>
        /// Every button statistic is sent with the consent type Applicable.
        /// </summary>
        private void SendPdfConsentButtonStatistic(PdfConsentStatistic.ClickedButton clickedButton)
        {
            eventPublisher.Publish(new PdfConsentStatistic(PdfConsentStatistic.ConsentType.Applicable, clickedButton));
        }

        private void SendPdfConsentDialogStatistic()
        {
            eventPublisher.Publish(new ViewOpenedStatistic(ViewOpenedKind.PdfConsentDialog));
        }

        /// <summary>
        /// The user argument is ignored because IsLoggedIn reads the facade directly.
        /// </summary>
        private void OnCurrentUserChanged(IUser user)
        {
            RaisePropertyChanged(nameof(IsLoggedIn));
        }
    }
}
