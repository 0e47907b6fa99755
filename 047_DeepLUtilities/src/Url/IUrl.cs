namespace DeepL.Utilities.Url
{
    /// <summary>
    /// An address of the app's servers or web pages.
    /// </summary>
    public interface IUrl
    {
        /// <summary>
        /// The address without its query.
        /// </summary>
        string FullPath { get; }

        string FullPathWithQuery { get; }

        /// <summary>
        /// Joins the sub path to the path with one slash; the sub path is taken as it is.
        /// </summary>
        Url AppendSubPath(string subPath);

        /// <summary>
        /// Like AppendSubPath, but a query after "?" in the text is added to the query.
        /// </summary>
        Url AppendSubPathAndQuery(string subPathAndQuery);

        Url AppendQuery(UrlQuery query);
    }
}
