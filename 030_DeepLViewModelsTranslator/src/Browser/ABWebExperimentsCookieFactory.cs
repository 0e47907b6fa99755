/*
 * Builds the "releaseGroups" cookie that carries experiment assignments to the web page. Each
 * experiment becomes an "Id.Name.Variant.BreakoutId" token, tokens are sorted by Id and joined
 * with underscores, and the cookie expires a fixed delay after the injected clock's current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeepL.Utilities;
using DeepL.Utilities.Http;
using DeepL.ViewModels.Browser.Cookies;

namespace DeepL.ViewModels.Translator.Browser
{
    internal class ABWebExperimentsCookieFactory : IABWebExperimentsCookieFactory
    {
        public ABWebExperimentsCookieFactory(IDateTimeSource dateTimeSource)
        {
            this.dateTimeSource = dateTimeSource;
        }

        public string AbWebExperimentsCookieName => "releaseGroups";

        public ICookie CreateAbWebExperimentsCookie(IEnumerable<AbWebExperimentViewModel> experiments)
        {
            // Sorting by Id gives the same value for the same set in any order: Ids 2 and 1 yield
            // "1.…_2.…".
            IEnumerable<string> experimentPairings = experiments
                .OrderBy(e => e.Id)
                .Select(experiment => $"{experiment.Id}.{experiment.Name}.{experiment.Variant}.{experiment.BreakoutId}");

            // An empty experiment list gives an empty cookie value, not a missing cookie.
            string cookieValue = string.Join("_", experimentPairings);

            return new ABWebExperimentsCookie
            {
                Domain = ".deepl.com",
                Name = AbWebExperimentsCookieName,
                Path = "/",
                Value = cookieValue,
                Expires = dateTimeSource.Now + Constants.ABWebExperimentsExpiresDelay
            };
        }

        private readonly IDateTimeSource dateTimeSource;

        /// <summary>
        /// Only Domain, Name, Path, Value and Expires can be set; the remaining flags are fixed for
        /// every instance.
        /// </summary>
        private class ABWebExperimentsCookie : ICookie
        {
            public string Domain { get; set; }
            public string Name { get; set; }
            public string Path { get; set; }
            public string Value { get; set; }
            public DateTime? Expires { get; set; }
            public bool HttpOnly { get; } = false;
            public bool Discard { get; } = false;
            public bool Secure { get; } = true;
            public SameSiteMode SameSite { get; } = SameSiteMode.Default;
        }
    }
}
