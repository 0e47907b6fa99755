/*
 * The user's state for statistics: login kind, translator and write service levels, user and
 * organisation ids, and the pro flag.
 */
namespace DeepL.Models.Statistics;

public sealed class UserInformation
{
    public LoginState State { get; set; }

    public UserServiceLevel TranslatorServiceLevel { get; set; }

    public UserServiceLevel WriteServiceLevel { get; set; }

    public Guid? UserId { get; set; }

    public string OrganisationId { get; set; } = string.Empty;

    public bool IsProUser { get; set; }

    public enum LoginState
    {
        Unknown,
        LoggedOut,
        UserToken,
        SsoToken,
        SignatureUserToken,
        /// <summary>
        /// Anonymous equals LoggedOut, and Free and Pro both equal UserToken, so these names
        /// compare equal to the values they alias.
        /// </summary>
        Anonymous = LoggedOut,
        Free = UserToken,
        Pro = UserToken,
    }

    public enum UserServiceLevel
    {
        Unknown,
        Free,
        Business,
        Premium,
        Pro = Premium,
    }
}
