/*
 * Which quick access translation mode the settings statistics report.
 */
namespace DeepL.Models.Statistics;

public enum QuickAccessStatisticMode
{
    Undefined,
    MultiLanguageTranslation,
    SingleLanguageTranslation,
}
