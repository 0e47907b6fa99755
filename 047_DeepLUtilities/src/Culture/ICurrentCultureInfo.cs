using System.Globalization;

namespace DeepL.Utilities.Culture
{
    /// <summary>
    /// The culture of the app's current UI language.
    /// </summary>
    public interface ICurrentCultureInfo
    {
        CultureInfo CurrentCulture { get; }
    }
}
