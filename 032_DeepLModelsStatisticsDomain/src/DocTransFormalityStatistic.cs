using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic contains all info interesting about clicks in the Formality Card in Document Translation.
/// </summary>
public class DocTransFormalityStatistic : ViewTrackingStatistic
{
    public Kind ClickKind { get; }
    public DocTransStatisticFormality SelectedFormality { get; }

    /// <summary>
    /// The formality defaults to Unspecified, as a button click has no selected item.
    /// </summary>
    public DocTransFormalityStatistic(Kind kind, DocTransStatisticFormality selectedFormality = DocTransStatisticFormality.Unspecified)
        : base(ViewOpenedKind.DocumentTranslator)
    {
        ClickKind = kind;
        SelectedFormality = selectedFormality;
    }

    /// <summary>
    /// ButtonClicked marks opening the card; ItemClicked marks choosing an entry in it.
    /// </summary>
    public enum Kind
    {
        ButtonClicked,
        ItemClicked,
        OpenedFormalityDropdown,
        Chosen,
        Opened,
    }
}
