namespace DeepL.Models.Oidc.Api;

/// <summary>
/// Gives the user at this moment.
/// </summary>
public interface IUserProvider
{
    IUser CurrentUser { get; }
}
