/*
 * Records two languages that can differ: the interface language from the injected current culture
 * and the OS language from the installed UI culture.
 */
using DeepL.Utilities.Culture;
using System.Globalization;

namespace DeepL.Models.Statistics.Enricher;

public sealed class CultureStatisticEnricher : IStatisticEnricher
{
    public required ICurrentCultureInfo CurrentCultureInfo { get; init; }
    public void Enrich(Statistic statistic)
    {
        statistic.ClientInformation.InterfaceLanguage = CurrentCultureInfo.CurrentCulture;
        statistic.ClientInformation.OsLanguage = CultureInfo.InstalledUICulture;
    }
}
