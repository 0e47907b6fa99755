using DeepL.Models.Oidc.Api;

namespace DeepL.Models.Account;

/// <summary>
/// A user signed in with an account, so that its product and team status are known.
/// </summary>
public interface IUserWithIdentity : IUser
{
}
