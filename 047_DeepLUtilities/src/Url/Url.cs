using System;

namespace DeepL.Utilities.Url
{
    /// <summary>
    /// An immutable address: appending gives a new Url.
    /// </summary>
    public sealed class Url : IUrl
    {
        private readonly string query;

        /// <summary>
        /// A query after "?" in the text is kept as the query. A Url that is not relative must be
        /// an absolute URI.
        /// </summary>
        public Url(string fullPathWithQuery, bool isRelative)
        {
            if (!isRelative && !Uri.TryCreate(fullPathWithQuery, UriKind.Absolute, out _))
            {
                throw new ArgumentException($"No absolute URI: {fullPathWithQuery}", nameof(fullPathWithQuery));
            }

            (FullPath, query) = SplitQuery(fullPathWithQuery);
        }

        private Url(string fullPath, string query)
        {
            FullPath = fullPath;
            this.query = query;
        }

        public string FullPath { get; }

        public string FullPathWithQuery => query.Length == 0 ? FullPath : FullPath + (FullPath.Contains('?') ? "&" : "?") + query;

        public Url AppendSubPath(string subPath) => new(JoinPath(FullPath, subPath), query);

        public Url AppendSubPathAndQuery(string subPathAndQuery)
        {
            var (subPath, subQuery) = SplitQuery(subPathAndQuery);
            return new Url(JoinPath(FullPath, subPath), JoinQuery(query, subQuery));
        }

        public Url AppendQuery(UrlQuery urlQuery) => new(FullPath, JoinQuery(query, urlQuery.ToQueryString()));

        private static (string Path, string Query) SplitQuery(string text)
        {
            var index = text.IndexOf('?');
            return index < 0 ? (text, string.Empty) : (text[..index], text[(index + 1)..]);
        }

        private static string JoinPath(string path, string subPath)
            => subPath.Length == 0 ? path : path.TrimEnd('/') + "/" + subPath.TrimStart('/');

        private static string JoinQuery(string first, string second)
            => first.Length == 0 ? second : second.Length == 0 ? first : first + "&" + second;
    }
}
