/*
 * Records a survey prompt event tagged with ViewOpenedKind.Translator; as a subclass of
 * ViewOpenedStatistic, it also matches type checks for that class.
 */
using System.Diagnostics.CodeAnalysis;

namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Only code analysis reads this attribute.
/// </summary>
[SuppressMessage("Endjin.RecommendedPractices.CSharp", "ENDJIN041:Type name suffix", Justification = "Survey is the name of the type of user action")]
public class SurveyStatistic : ViewOpenedStatistic
{
    public enum SurveyStatisticType
    {
        BaloonDisplayed,
        LinkClicked,
        BaloonClosed,
        Report,
        Open,
        Report15SecondsPopup,
        Closed,
        Shown,
        /// <summary>
        /// Clicked equals Open (4).
        /// </summary>
        Clicked = Open,
    }

    public SurveyStatistic(SurveyStatisticType type)
        : base(ViewOpenedKind.Translator)
    {
        this.Type = type;
    }

    public SurveyStatisticType Type { get; }
}
