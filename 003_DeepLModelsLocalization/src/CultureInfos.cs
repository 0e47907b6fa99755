namespace DeepL.Models.Localization;

using System.Globalization;

/// <summary>
/// The cultures of the languages the app knows, one shared read-only instance each.
/// </summary>
public static class CultureInfos
{
    /// <summary>
    /// GetCultureInfo returns a cached, read-only culture, so these fields can be shared across
    /// threads. An unknown name throws here, during type initialization.
    /// </summary>
    public static readonly CultureInfo Arabic = CultureInfo.GetCultureInfo("ar");
    public static readonly CultureInfo Bulgarian = CultureInfo.GetCultureInfo("bg");
    /// <summary>
    /// The bare "zh" is a separate culture from the script-tagged zh-Hans and zh-Hant, and the
    /// three do not compare equal.
    /// </summary>
    public static readonly CultureInfo Chinese = CultureInfo.GetCultureInfo("zh");
    public static readonly CultureInfo ChineseSimplified = CultureInfo.GetCultureInfo("zh-Hans");
    public static readonly CultureInfo ChineseTraditional = CultureInfo.GetCultureInfo("zh-Hant");
    public static readonly CultureInfo Czech = CultureInfo.GetCultureInfo("cs");
    public static readonly CultureInfo Danish = CultureInfo.GetCultureInfo("da");
    public static readonly CultureInfo Dutch = CultureInfo.GetCultureInfo("nl");
    /// <summary>
    /// Neutral English and its two regional forms are distinct cultures, so code matching one of
    /// them does not match the others.
    /// </summary>
    public static readonly CultureInfo English = CultureInfo.GetCultureInfo("en");
    public static readonly CultureInfo EnglishGb = CultureInfo.GetCultureInfo("en-GB");
    public static readonly CultureInfo EnglishUs = CultureInfo.GetCultureInfo("en-US");
    public static readonly CultureInfo Estonian = CultureInfo.GetCultureInfo("et");
    public static readonly CultureInfo Finnish = CultureInfo.GetCultureInfo("fi");
    public static readonly CultureInfo French = CultureInfo.GetCultureInfo("fr");
    public static readonly CultureInfo German = CultureInfo.GetCultureInfo("de");
    public static readonly CultureInfo Greek = CultureInfo.GetCultureInfo("el");
    public static readonly CultureInfo Hungarian = CultureInfo.GetCultureInfo("hu");
    public static readonly CultureInfo Indonesian = CultureInfo.GetCultureInfo("id");
    public static readonly CultureInfo Italian = CultureInfo.GetCultureInfo("it");
    public static readonly CultureInfo Japanese = CultureInfo.GetCultureInfo("ja");
    public static readonly CultureInfo Korean = CultureInfo.GetCultureInfo("ko");
    public static readonly CultureInfo Latvian = CultureInfo.GetCultureInfo("lv");
    public static readonly CultureInfo Lithuanian = CultureInfo.GetCultureInfo("lt");
    /// <summary>Norwegian Bokmål, the written Norwegian that translation offers.</summary>
    public static readonly CultureInfo Norwegian = CultureInfo.GetCultureInfo("nb");
    public static readonly CultureInfo Polish = CultureInfo.GetCultureInfo("pl");
    /// <summary>
    /// Portuguese without a region is ambiguous as a target: the service then picks Brazilian
    /// Portuguese, so targets use <see cref="PortugueseBr"/> or <see cref="PortuguesePt"/>.
    /// </summary>
    public static readonly CultureInfo Portuguese = CultureInfo.GetCultureInfo("pt");
    public static readonly CultureInfo PortugueseBr = CultureInfo.GetCultureInfo("pt-BR");
    public static readonly CultureInfo PortuguesePt = CultureInfo.GetCultureInfo("pt-PT");
    public static readonly CultureInfo Romanian = CultureInfo.GetCultureInfo("ro");
    public static readonly CultureInfo Russian = CultureInfo.GetCultureInfo("ru");
    public static readonly CultureInfo Slovak = CultureInfo.GetCultureInfo("sk");
    public static readonly CultureInfo Slovenian = CultureInfo.GetCultureInfo("sl");
    /// <summary>
    /// "es" and "es-ES" are distinct cultures, like the neutral and regional forms elsewhere in
    /// this list.
    /// </summary>
    public static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es");
    public static readonly CultureInfo SpanishEs = CultureInfo.GetCultureInfo("es-ES");
    public static readonly CultureInfo Swedish = CultureInfo.GetCultureInfo("sv");
    public static readonly CultureInfo Turkish = CultureInfo.GetCultureInfo("tr");
    /// <summary>
    /// "uk" and "uk-UA" do not compare equal, so lookups keyed by one miss the other.
    /// </summary>
    public static readonly CultureInfo Ukrainian = CultureInfo.GetCultureInfo("uk");
    public static readonly CultureInfo UkrainianUa = CultureInfo.GetCultureInfo("uk-UA");
}
