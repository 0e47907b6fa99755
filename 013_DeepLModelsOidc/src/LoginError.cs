/*
 * Lists login outcomes: None means success and the other values name failure causes.
 */
namespace DeepL.Models.Oidc;

public enum LoginError
{
    None,
    InvalidCredentials,
    UserCancelled,
    ExternalBrowserError,
    Other,
}
