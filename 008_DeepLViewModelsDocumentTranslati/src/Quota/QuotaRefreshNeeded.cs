/*
 * Carries a single flag telling whether the account is Pro.
 */
namespace DeepL.ViewModels.DocumentTranslation.Quota;

internal sealed class QuotaRefreshNeeded
{
	public bool IsProAccount { get; }

	public QuotaRefreshNeeded(bool isProAccount)
	{
		IsProAccount = isProAccount;
	}
}
