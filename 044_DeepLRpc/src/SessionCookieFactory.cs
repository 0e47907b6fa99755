using System;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.Http;
using DeepL.ViewModels.Settings;

namespace DeepL.Rpc
{
    /// <summary>
    /// The session cookie of the signed-in identity: for the web server's address, or for the
    /// single sign-on server's with SSO. Its value is the session's access token.
    /// </summary>
    internal sealed class SessionCookieFactory : ISessionCookieFactory
    {
        private readonly ICurrentIdentity currentIdentity;
        private readonly ISettings settings;

        public SessionCookieFactory(ICurrentIdentity currentIdentity, ISettings settings)
        {
            this.currentIdentity = currentIdentity;
            this.settings = settings;
        }

        public string SessionCookieName => "dl_session";

        public Uri UriForFetch => new(settings.Address);

        public ICookie CreateSessionCookie()
        {
            return Create(UriForFetch);
        }

        public ICookie CreateSessionCookieForSso()
        {
            return Create(new Uri(settings.SsoRoute));
        }

        private ICookie Create(Uri uri)
        {
            return new HttpCookie
            {
                Domain = uri.Host,
                Name = SessionCookieName,
                Path = "/",
                Value = currentIdentity.GetAccessTokenWithoutRefresh().AccessToken,
                HttpOnly = true,
                Secure = uri.Scheme == Uri.UriSchemeHttps
            };
        }
    }
}
