/*
 * Records a switch to a tab and adds the tab's name to the base text form.
 */
namespace DeepL.Models.Statistics.Domain;

public class TabSwitchStatistic : Statistic
{
    public enum Tab
    {
        HistoryAndSaved,
        Write,
        TextTranslation,
        DocumentTranslation,
        Assistant,
        ImageTranslation,
        History,
        Voice,
        Translator = TextTranslation,
        DocumentTranslator = DocumentTranslation,
        ImageTranslator = ImageTranslation,
    }

    public TabSwitchStatistic(Tab tab)
    {
        this.SwitchedTab = tab;
    }

    public Tab SwitchedTab { get; }

    /// <summary>
    /// Values with aliases, such as Translator (2), may print under either name, because enum
    /// formatting doesn't fix which name it picks for a shared value.
    /// </summary>
    public override string? ToString()
    {
        return $"{base.ToString()} (to tab {this.SwitchedTab})";
    }
}
