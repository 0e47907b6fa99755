using System;
using DeepL.Models.RequestHeader;

namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// Collection of constants shared by several classes.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The request header name for the user agent.
        /// </summary>
        public static string RequestHeaderNamesUserAgent => RequestHeaderNames.UserAgent;

        /// <summary>
        /// The name of the cookie that holds the list of ab experiments and their variants.
        /// </summary>
        public const string ABWebExperimentsCookieName = "releaseGroups";

        /// <summary>
        /// The expiry delay of the cookie that holds the ab experiments.
        /// </summary>
        public static readonly TimeSpan ABWebExperimentsExpiresDelay = TimeSpan.FromDays(30);

        /// <summary>
        /// The domain of the cookies stored in the WebView.
        /// </summary>
        public const string DeepLCookieDomain = ".deepl.com";
    }
}
