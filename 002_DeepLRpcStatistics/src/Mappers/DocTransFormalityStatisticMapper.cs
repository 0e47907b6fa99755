/*
 * Reports interaction with the document translation formality dropdown. Opening it is one event,
 * and any other kind counts as a click that also carries the chosen formality.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class DocTransFormalityStatisticMapper : IStatisticMapper<DocTransFormalityStatistic>
{
    /// <inheritdoc />
    public void Apply(DocTransFormalityStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.ClickKind switch
        {
            DocTransFormalityStatistic.Kind.OpenedFormalityDropdown => EventID.DocumentTranslationFormalityDropdownOpened,
            _ => EventID.DocumentTranslationFormalityDropdownClicked,
        };

        // Only the click event gets a payload, and that means every kind other than
        // OpenedFormalityDropdown. A null selection maps to Unset.
        if (statisticToSend.EventId == EventID.DocumentTranslationFormalityDropdownClicked)
        {
            statisticToSend.DocumentTranslationFormalityDropdownClickedData
                = new DocumentTranslationFormalityDropdownClickedData()
                {
                    TranslatorFormalityMode = DocTransStatisticFormalityMapper.Map(statisticToMap.SelectedFormality),
                };
        }
    }
}
