/*
 * Immutable record of a UI language change from one culture to another; both cultures are stored
 * without null or equality checks.
 */
using System.Globalization;

namespace DeepL.Models.Statistics.Domain;

public sealed class UiLanguageChangedStatistic : Statistic
{
    public UiLanguageChangedStatistic(CultureInfo fromLanguage, CultureInfo toLanguage)
    {
        this.FromLanguage = fromLanguage;
        this.ToLanguage = toLanguage;
    }

    public CultureInfo FromLanguage { get; }
    public CultureInfo ToLanguage { get; }
}
