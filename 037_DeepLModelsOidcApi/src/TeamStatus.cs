namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The user's place in a team. Admin and Member are the older names of TeamAdmin and TeamMember.
/// </summary>
public enum TeamStatus
{
    Unknown,
    NotInTeam,
    TeamMember,
    TeamAdmin,
    Member = TeamMember,
    Admin = TeamAdmin
}
