/*
 * Maps glossary interactions in document translation to event IDs. Opening the tooltip and
 * updating the glossary each have an event, and anything else is sent as Unset with no payload.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class DocTransGlossaryStatisticMapper : IStatisticMapper<DocTransGlossaryStatistic>
{
    /// <inheritdoc />
    public void Apply(DocTransGlossaryStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.ClickKind switch
        {
            DocTransGlossaryStatistic.Kind.OpenedGlossaryTooltip => EventID.DocumentTranslationGlossaryTooltipOpened,
            DocTransGlossaryStatistic.Kind.UpdatedGlossary => EventID.DocumentTranslationGlossaryDropdownClicked,
            _ => EventID.Unset,
        };
    }
}
