using System;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Routing;
using DeepL.Utilities.Http;

namespace DeepL.Rpc
{
    /// <summary>
    /// The session cookie of the signed-in identity: for the web server's address, or for the
    /// single sign-on server's with SSO. Its value is the session's access token.
    /// </summary>
    internal sealed class SessionCookieFactory : ISessionCookieFactory
    {
        private readonly ICurrentIdentity currentIdentity;
        private readonly IBaseRouteConfiguration baseRouteConfiguration;
        private readonly IRoutesConfig routesConfig;

        public SessionCookieFactory(ICurrentIdentity currentIdentity, IBaseRouteConfiguration baseRouteConfiguration,
            IRoutesConfig routesConfig)
        {
            this.currentIdentity = currentIdentity;
            this.baseRouteConfiguration = baseRouteConfiguration;
            this.routesConfig = routesConfig;
        }

        public string SessionCookieName => "dl_session";

        public Uri UriForFetch => new(baseRouteConfiguration.BaseUrl.FullPath);

        public ICookie CreateSessionCookie()
        {
            return Create(UriForFetch);
        }

        public ICookie CreateSessionCookieForSso()
        {
            // A relative SSO route is joined to the main address, as the other routes are.
            return Create(new Uri(UriForFetch, routesConfig.Sso));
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
