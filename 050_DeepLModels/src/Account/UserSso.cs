using DeepL.Models.Oidc;

namespace DeepL.Models.Account;

/// <summary>
/// A user signed in through their organisation's single sign-on.
/// </summary>
public sealed class UserSso : AccountUser
{
    public UserSso(AccountInformation accountInformation) : base(accountInformation)
    {
    }
}
