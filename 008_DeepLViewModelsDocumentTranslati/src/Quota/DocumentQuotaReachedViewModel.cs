/*
 * Supplies the title, the description and the upgrade button state for the dialog shown when
 * selected documents exceed the remaining document quota. The constructor classifies the user once
 * as a single, team member or team admin Pro user, and Ultimate products are excluded from all
 * three. Users without an account, or with an Ultimate product, get none of these flags and fall
 * back to the generic texts.
 */
using System.Windows.Input;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.Quota;

public class DocumentQuotaReachedViewModel : ViewModelBase
{
	private readonly long remainingTranslations;
	private readonly bool isSingleProUser;
	private readonly bool isTeamMemberProUser;
	private readonly bool isTeamAdminProUser;
	public ICurrentTextsViewModel CurrentTextsViewModel { get; }
	public string Title => DetermineTitleText();
	public string Description => DetermineDescriptionText();

	private string DetermineTitleText()
	{
		if (isSingleProUser || isTeamAdminProUser || isTeamMemberProUser)
		{
			// A count of zero or less asks for an upgrade. Otherwise {0} becomes the count, for
			// example 2, and non-breaking spaces become plain spaces.
			return remainingTranslations <= 0
				? CurrentTextsViewModel.CurrentTexts.doctrans_error_needUpgrade
				: CurrentTextsViewModel.CurrentTexts.doctrans_error_onlyTranslationsLeft
					.Replace("{0}", $"{remainingTranslations}")
					.Replace("\u00A0", " ");
		}

		return CurrentTextsViewModel.CurrentTexts.doctrans_error_too_many_translations_at_once.Replace("\u00A0", " ");
	}

	private string DetermineDescriptionText()
	{
		if (isSingleProUser || isTeamAdminProUser)
		{
			return DetermineRemainingQuotaDescriptionText();
		}

		// Team members get a text asking for more translations and see no upgrade button, because
		// ShowUpgradeButton covers only single users and admins.
		if (isTeamMemberProUser)
		{
			return CurrentTextsViewModel.CurrentTexts.doctrans_error_needMoreTranslations;
		}

		// Users with no Pro role flag get the same quota-based description as single users and
		// admins.
		return DetermineRemainingQuotaDescriptionText();
	}

	private string DetermineRemainingQuotaDescriptionText() =>
		remainingTranslations <= 0
			? CurrentTextsViewModel.CurrentTexts.doctrans_error_needUpgrade_description
			: CurrentTextsViewModel.CurrentTexts.doctrans_error_selectFewerDocuments
				.Replace("{0}", $"{remainingTranslations}")
				.Replace("\u00A0", " ");

	public bool ShowUpgradeButton => isSingleProUser || isTeamAdminProUser;
	public ICommand ShowUpgradeCommand { get; }

	public DocumentQuotaReachedViewModel(long remainingTranslations,
		ICurrentUser currentUser,
		ICurrentTextsViewModel currentTextsViewModel,
		IDisplayExternalSites displayExternalSites)
	{
		CurrentTextsViewModel = currentTextsViewModel;
		this.remainingTranslations = remainingTranslations;
		// All three flags stay false unless the user is signed in to an account.
		if (currentUser.User.UsingAnAccount)
		{
			isSingleProUser = currentUser.User.TeamStatus == TeamStatus.NotInTeam &&
			                  !IsUltimate(currentUser.User.AccountProduct);
			isTeamMemberProUser = currentUser.User.TeamStatus == TeamStatus.TeamMember &&
			                      !IsUltimate(currentUser.User.AccountProduct);
			isTeamAdminProUser = currentUser.User.TeamStatus == TeamStatus.TeamAdmin &&
			                     !IsUltimate(currentUser.User.AccountProduct);
		}

		ShowUpgradeCommand = new SimpleCommand(() =>
		{
			displayExternalSites.ShowProSite(UtmCampaign.DocumentTranslationQuotaReached, ViewOpenedKind.Browser);
		});
	}

	private static bool IsUltimate(AccountProduct product) => product is AccountProduct.ProAccountUltimateAnnual or AccountProduct.ProAccountUltimateBiennial;
}
