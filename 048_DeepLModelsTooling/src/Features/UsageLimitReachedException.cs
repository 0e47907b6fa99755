/*
 * Exception derived from ToolingException that adds no members; its three constructors pass the
 * message and inner exception straight to the base.
 */
namespace DeepL.Models.Tooling.Features;

[Serializable]
public class UsageLimitReachedException : ToolingException
{
    #region Initialization

    public UsageLimitReachedException() { }
    public UsageLimitReachedException(string message) : base(message) { }
    public UsageLimitReachedException(string message, Exception innerException) : base(message, innerException) { }

    #endregion
}
