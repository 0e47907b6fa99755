namespace DeepL.Models.Localization;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using MrMeeseeks.ResXToViewModelGenerator;

/// <inheritdoc cref="ICultures"/>
[Register(Singleton: true, Lazy: true, IsLoadableByGui: true)]
internal sealed class Cultures : ICultures, IContainerInstance
{
    /// <summary>All languages supported by DeepL's text translation.</summary>
    private static readonly CultureInfo[] NativeTextTranslationSupportedLanguages =
    [
        CultureInfos.Arabic,
        CultureInfos.Bulgarian,
        CultureInfos.ChineseSimplified,
        CultureInfos.ChineseTraditional,
        CultureInfos.Czech,
        CultureInfos.Danish,
        CultureInfos.Dutch,
        CultureInfos.EnglishGb,
        CultureInfos.EnglishUs,
        CultureInfos.Estonian,
        CultureInfos.Finnish,
        CultureInfos.French,
        CultureInfos.German,
        CultureInfos.Greek,
        CultureInfos.Hungarian,
        CultureInfos.Indonesian,
        CultureInfos.Italian,
        CultureInfos.Japanese,
        CultureInfos.Korean,
        CultureInfos.Latvian,
        CultureInfos.Lithuanian,
        CultureInfos.Norwegian,
        CultureInfos.Polish,
        CultureInfos.PortuguesePt,
        CultureInfos.PortugueseBr,
        CultureInfos.Romanian,
        CultureInfos.Russian,
        CultureInfos.Slovenian,
        CultureInfos.Slovak,
        CultureInfos.Spanish,
        CultureInfos.Swedish,
        CultureInfos.Turkish,
        CultureInfos.Ukrainian
    ];

    private readonly ILogger logger;
    private readonly ICurrentTextsViewModel currentTextsViewModel;

    /// <summary>
    /// Both properties return the same static array, so changing an element through either one also
    /// changes the other.
    /// </summary>
    public CultureInfo[] SupportedQuickTranslateLanguages => NativeTextTranslationSupportedLanguages;

    public CultureInfo[] SupportedImageTranslationTargetLanguages => NativeTextTranslationSupportedLanguages;

    public CultureInfo[] SupportedUiLanguages { get; }

    public CultureInfo[] FormalitySupportedLanguages { get; } =
    [
        CultureInfos.Dutch,
        CultureInfos.French,
        CultureInfos.German,
        CultureInfos.Italian,
        CultureInfos.Japanese,
        CultureInfos.Polish,
        CultureInfos.Portuguese,
        CultureInfos.PortugueseBr,
        CultureInfos.PortuguesePt,
        CultureInfos.Russian,
        CultureInfos.SpanishEs
    ];

    /// <summary>
    /// Keyed by Korean with Japanese as the partner language: this pair does not support formality,
    /// even though Japanese appears in FormalitySupportedLanguages.
    /// </summary>
    public IDictionary<CultureInfo, CultureInfo[]> FormalityUnsupportedLanguagePairs { get; } = new Dictionary<CultureInfo, CultureInfo[]> { [CultureInfos.Korean] = [CultureInfos.Japanese] };

    public Cultures(ILogger logger, ICurrentTextsViewModel currentTextsViewModel)
    {
        this.logger = logger;
        this.currentTextsViewModel = currentTextsViewModel;
        // The UI languages come from the options offered by the texts view model at construction
        // time, in the same order, and are not refreshed afterwards.
        SupportedUiLanguages = this.currentTextsViewModel.AvailableOptions.Select(option => option.CultureInfo).ToArray();
    }

    /// <param name="languageCode">
    /// Can be any of the following formats:
    /// <list type="bullet">
    /// <item>ISO 639-2 (e.g. <c>en</c>) (string length= 2)</item>
    /// <item>ISO 3166-1 alpha-2 (e.g. <c>us</c>) (string length= 2)</item>
    /// </list>
    /// </param>
    public CultureInfo ResolveLanguageCode(string languageCode)
    {
        if (!TryResolveLanguageCode(languageCode, out var result))
        {
            // Throws only when TryResolveLanguageCode fails, so the same inputs are accepted by
            // both methods.
            throw new UnsupportedLanguageCodeException(languageCode);
        }

        return result;
    }

    /// <param name="languageCode">
    /// Can be any of the following formats:
    /// <list type="bullet">
    /// <item>ISO 639-2 (e.g. <c>en</c>) (string length= 2)</item>
    /// <item>ISO 3166-1 alpha-2 (e.g. <c>us</c>) (string length= 2)</item>
    /// </list>
    /// </param>
    public bool TryResolveLanguageCode(string languageCode, out CultureInfo result)
    {
        // Null, empty or whitespace codes are rejected before any culture lookup, so they fail
        // without being logged.
        if (!string.IsNullOrWhiteSpace(languageCode))
        {
            var cultureInfo = TryResolveCultureInfo(languageCode);

            // The invariant culture also counts as unresolved, so callers never get it back as a
            // language.
            if (cultureInfo != null && !cultureInfo.Equals(CultureInfo.InvariantCulture))
            {
                result = cultureInfo;
                return true;
            }
        }
        result = null;
        return false;
    }

    #region Helpers

    private CultureInfo TryResolveCultureInfo(string languageCode)
    {
        try
        {
            // We need CultureInfo.GetCultureInfo instead of CultureInfo.CreateSpecificCulture here to avoid Culture generation.
            // CultureInfo.CreateSpecificCulture can generate mixed cultures depending on the OS language, which then breaks tests with {DataMember}s depending on this method.
            return CultureInfo.GetCultureInfo(languageCode);
        }
        catch (Exception e)
        {
            // Unknown codes are logged and turned into null, so TryResolveLanguageCode can report
            // false instead of throwing.
            logger.Error("Could not resolve language code '{Code}' to culture info: {Exception}", languageCode, e);
            return null;
        }
    }

    #endregion

    /// <inheritdoc />
    /// <remarks>
    /// We need this method to show native languages in the language selection.
    /// <br/>
    /// Texts are being held in <see cref="ITexts"/> without usage of .NET`s <see cref="CultureInfo"/>.
    /// </remarks>
    public string GetLocalizedLanguageName(CultureInfo language)
    {
        // Falls back to the .NET display name when the texts hold no entry for this culture.
        return TryGetLocalizedLanguageName(language) ?? language.DisplayName;
    }

    /// <remarks>
    /// We need this method to show native languages in the language selection.
    /// <br/>
    /// Texts are being held in <see cref="ITexts"/> without usage of .NET`s <see cref="CultureInfo"/>.
    /// </remarks>
    public string TryGetLocalizedLanguageName(CultureInfo language)
    {
        // Builds the resource key from the culture name, for example "pt-BR" becomes
        // "language_name_pt_br". A culture with no such key gets no localized name here.
        var code = language.Name.ToLowerInvariant().Replace("-", "_");
        return currentTextsViewModel.CurrentTexts.GetTextByKey($"language_name_{code}");
    }

    public string GetHumanReadableElapsedTimeText(TimeSpan elapsedTime, DateTimeOffset timestamp)
    {
        // Order matters: each branch assumes the earlier ones failed. Under 1 minute gives "just
        // now", under 1 hour gives minutes, under 1 day gives hours, under 7 days gives days, 7 to
        // 28 days gives weeks. From just over 28 days on, the timestamp's short date is shown
        // instead, formatted with the invariant culture rather than the UI language. Negative
        // spans count as under 1 minute.
        return elapsedTime.TotalMinutes < 1
                   ? currentTextsViewModel.CurrentTexts.timespan_justNow
                   : elapsedTime.TotalHours < 1 ? GenerateHumanReadableMinutesCount(elapsedTime)
                   : elapsedTime.TotalDays  < 1 ? GenerateHumanReadableHoursCount(elapsedTime)
                   : elapsedTime.TotalDays  >= 1 && elapsedTime.TotalDays < 7 ? GenerateHumanReadableDaysCount(elapsedTime)
                   : elapsedTime.TotalDays  is >= 7 and <= 28 ? GenerateHumanReadableWeeksCount(elapsedTime)
                   : timestamp.ToString("d", CultureInfo.InvariantCulture);
    }

    private string GenerateHumanReadableMinutesCount(TimeSpan elapsedTime)
    {
        // The cast drops the fraction, so 1.9 minutes gives "1" and uses the singular text. The
        // caller only passes spans of at least 1 minute, so 0 never reaches the plural text.
        var minuteCount = (int)elapsedTime.TotalMinutes;
        return minuteCount switch
        {
            1 => currentTextsViewModel.CurrentTexts.timespan_minute_one,
            _ => currentTextsViewModel.CurrentTexts.timespan_minute_more.Replace("{0}", minuteCount.ToString())
        };
    }

    private string GenerateHumanReadableHoursCount(TimeSpan elapsedTime)
    {
        var hourCount = (int)elapsedTime.TotalHours;
        return hourCount switch
        {
            1 => currentTextsViewModel.CurrentTexts.timespan_hour_one,
            _ => currentTextsViewModel.CurrentTexts.timespan_hour_more.Replace("{0}", hourCount.ToString())
        };
    }

    private string GenerateHumanReadableDaysCount(TimeSpan elapsedTime)
    {
        var dayCount = (int)elapsedTime.TotalDays;
        return dayCount switch
        {
            1 => currentTextsViewModel.CurrentTexts.timespan_day_one,
            _ => currentTextsViewModel.CurrentTexts.timespan_day_more.Replace("{0}", dayCount.ToString())
        };
    }

    private string GenerateHumanReadableWeeksCount(TimeSpan elapsedTime)
    {
        // Whole weeks, rounded down: 13 days gives 1 and 28 days gives 4, so the week branch only
        // ever passes 1 to 4.
        var weekCount = (int)(elapsedTime.TotalDays / 7);
        return weekCount switch
        {
            1 => currentTextsViewModel.CurrentTexts.timespan_week_one,
            _ => currentTextsViewModel.CurrentTexts.timespan_week_more.Replace("{0}", weekCount.ToString())
        };
    }
}
