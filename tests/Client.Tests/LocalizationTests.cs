/*
 * Checks Cultures and CurrentTextsViewModel against the shipped text resources. Elapsed times
 * become relative phrases, and language codes resolve to cultures. An unknown code throws and logs
 * one error. Switching the view model's option replaces its Texts object and raises
 * PropertyChanged for CurrentTexts.
 */
using System.Globalization;
using DeepL.Models.Localization;
using DeepL.Utilities.Logging;
using MrMeeseeks.ResXToViewModelGenerator;
using Xunit;

namespace Client.Tests;

public class LocalizationTests
{
    /// <summary>
    /// Each case gives minutes and the expected phrase. Half a minute reads Just now, 180 minutes
    /// reads 3 hours, and 13 days (18720 minutes) still reads 1 week rather than 2.
    /// </summary>
    [Theory]
    [InlineData(0.5, "Just now")]
    [InlineData(1, "1 minute ago")]
    [InlineData(5, "5 minutes ago")]
    [InlineData(3 * 60, "3 hours ago")]
    [InlineData(13 * 24 * 60, "1 week ago")]
    public void ElapsedTimeIsToldInTheTextsOfTheUiLanguage(double minutes, string expected)
    {
        // Each case builds its own Cultures with a TestLogger and a fresh CurrentTextsViewModel,
        // so no case sees another's texts.
        var cultures = new Cultures(new TestLogger(), new CurrentTextsViewModel());

        Assert.Equal(expected, cultures.GetHumanReadableElapsedTimeText(TimeSpan.FromMinutes(minutes), DateTimeOffset.Now));
    }

    [Fact]
    public void LanguageCodesResolveToCulturesAndUnknownCodesThrow()
    {
        var logger = new TestLogger();
        var cultures = new Cultures(logger, new CurrentTextsViewModel());

        Assert.Equal(CultureInfos.German, cultures.ResolveLanguageCode("de"));
        Assert.Throws<UnsupportedLanguageCodeException>(() => cultures.ResolveLanguageCode("not a code"));
        // Besides throwing, the failed lookup writes exactly one error to the logger.
        Assert.Single(logger.Errors);
    }

    [Fact]
    public void SwitchingTheUiLanguageRebuildsTheTextsAndNotifies()
    {
        var currentTextsViewModel = new CurrentTextsViewModel();
        var changed = new List<string?>();
        currentTextsViewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        // The English texts object is kept from before the switch, so the test can show that the
        // switch installs a new instance.
        var englishTexts = currentTextsViewModel.CurrentTexts;

        currentTextsViewModel.CurrentOption = new TextsOption(CultureInfo.GetCultureInfo("de"));

        Assert.Contains(nameof(ICurrentTextsViewModel.CurrentTexts), changed);
        Assert.NotSame(englishTexts, currentTextsViewModel.CurrentTexts);
        Assert.Equal("de", currentTextsViewModel.CurrentOption.CultureInfo.Name);
        // Only the English Texts.resx ships, so German falls back to it.
        Assert.Equal("Just now", currentTextsViewModel.CurrentTexts.timespan_justNow);
    }
}
