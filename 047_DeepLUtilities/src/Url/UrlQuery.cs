using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepL.Utilities.Url
{
    /// <summary>
    /// Query parameters, added by the subclasses, in the order they are added.
    /// </summary>
    public abstract class UrlQuery
    {
        private readonly List<KeyValuePair<string, string>> parameters = new();

        protected void AddParameter(string name, string value) => parameters.Add(new(name, value));

        /// <summary>
        /// "name=value" pairs joined by "&amp;", names and values escaped.
        /// </summary>
        public string ToQueryString()
            => string.Join("&", parameters.Select(parameter => Uri.EscapeDataString(parameter.Key) + "=" + Uri.EscapeDataString(parameter.Value)));
    }
}
