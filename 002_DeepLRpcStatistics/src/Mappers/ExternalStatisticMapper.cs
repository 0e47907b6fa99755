/*
 * Parses an externally supplied JSON payload as a WindowsStatistic, merges it into the outgoing
 * message, then sets the page ID from the view kind. If parsing fails, the event ID is read from
 * the raw JSON where possible so that the error names it.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using System;
using Google.Protobuf;
using DeepL.Utilities.Json;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class ExternalStatisticMapper : IStatisticMapper<ExternalStatistic>
{
    private static readonly JsonParser jsonParser = new(JsonParser.Settings.Default.WithIgnoreUnknownFields(ignoreUnknownFields: true));
    private static readonly JsonConvert jsonConvert = new(useCamelCaseNaming: false);

    /// <inheritdoc />
    public void Apply(ExternalStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        try
        {
            var parsedStatistic = jsonParser.Parse<WindowsStatistic>(statisticToMap.Payload);
            statisticToSend.MergeFrom(parsedStatistic);
            statisticToSend.PageId = ViewOpenedKindMapper.Map(statisticToMap.ViewOpenedKind);
        }
        catch (Exception ex)
        {
            var eventId = TryGetEventId(statisticToMap.Payload);
            if (!string.IsNullOrWhiteSpace(eventId))
            {
                throw new Exception($@"Could not parse payload of external statistic '{eventId}'", ex);
            }

            // Without a readable eventId, the original exception is rethrown with its stack trace
            // intact.
            throw;
        }
    }

    private static string TryGetEventId(string payload)
    {
        try
        {
            // Invalid JSON, a missing eventId key or a null value all end in an empty string, so
            // this helper never throws.
            return jsonConvert.DeserializeToDictionary(payload)["eventId"].ToString() ?? string.Empty;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
