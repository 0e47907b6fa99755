/*
 * Every copy action becomes a Copied event. The payload records which language's text was copied
 * and whether a button or a keyboard shortcut triggered it.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class CopyStatisticMapper : IStatisticMapper<CopyStatistic>
{
    /// <inheritdoc />
    public void Apply(CopyStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.Copied;

        // Both switches fall back to Unset, so an unrecognized selection or trigger still produces
        // a CopyData rather than an exception.
        statisticToSend.CopyData = new CopyData
        {
            CopiedText = statisticToMap.Selection switch
            {
                CopyStatistic.CopySelection.LanguageOne => CopiedText.LanguageOne,
                CopyStatistic.CopySelection.LanguageTwo => CopiedText.LanguageTwo,
                _ => CopiedText.Unset,
            },

            CopyTrigger = statisticToMap.Trigger switch
            {
                CopyStatistic.CopyTrigger.Button => CopyTrigger.Button,
                CopyStatistic.CopyTrigger.Shortcut => CopyTrigger.Shortcut,
                _ => CopyTrigger.Unset,
            },
        };
    }
}
