using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic contains all info interesting about clicks in the Glossary Card in Document Translation.
/// </summary>
public class DocTransGlossaryStatistic : ViewTrackingStatistic
{
    public Kind ClickKind { get; }

    /// <summary>
    /// Always reported under the document translator view.
    /// </summary>
    public DocTransGlossaryStatistic(Kind kind)
        : base(ViewOpenedKind.DocumentTranslator)
    {
        ClickKind = kind;
    }

    public enum Kind
    {
        ButtonClicked,
        ItemClicked,
        OpenedGlossaryTooltip,
        UpdatedGlossary,
        GlossaryDropdownClick,
        GlossaryManageClick,
    }
}
