using System.Globalization;

namespace DeepL.Utilities.Culture
{
    /// <summary>
    /// The culture the app's interface is shown in.
    /// </summary>
    public interface ICurrentCultureInfo
    {
        CultureInfo CurrentCulture { get; }
    }
}
