using System;
using System.Net;
using DeepL.Utilities.Http;

namespace DeepL.Rpc.Extensions
{
    public static class CookieExtensions
    {
        /// <summary>
        /// The cookie as .NET's cookie container takes it; no expiry makes it a session cookie.
        /// </summary>
        public static Cookie ToNetCookie(this ICookie cookie)
        {
            return new Cookie(cookie.Name, cookie.Value, cookie.Path, cookie.Domain)
            {
                Expires = cookie.Expires ?? DateTime.MinValue,
                HttpOnly = cookie.HttpOnly,
                Discard = cookie.Discard,
                Secure = cookie.Secure
            };
        }
    }
}
