/*
 * Declares a cookie name, a fetch URI and two ways to create a session cookie.
 */
using System;

namespace DeepL.Utilities.Http
{
    public interface ISessionCookieFactory
    {
        string SessionCookieName { get; }
        Uri UriForFetch { get; }

        ICookie CreateSessionCookie();

        ICookie CreateSessionCookieForSso();
    }
}
