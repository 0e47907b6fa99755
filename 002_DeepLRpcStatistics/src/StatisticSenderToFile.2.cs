/*
 * Replaces the gRPC sender while a UI test is active. Each statistic is written as indented JSON
 * and appended to stats.data in the UI test data directory. Enrichment and conversion match the
 * gRPC path, and whether the write worked is reported to the sent-statistic listener. Background
 * sends run on the background scheduler, while immediate sends write synchronously on the caller's
 * thread.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DeepL.Models.Statistics;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Json;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.UiTest;
using Newtonsoft.Json;
using JsonConvert = DeepL.Utilities.Json.JsonConvert;

namespace DeepL.Rpc.Statistics;

internal sealed class StatisticSenderToFile : IStatisticSender
{
    private readonly JsonConvert jsonConvert = new JsonConvert(false, false);
    private readonly object ioLock = new object();
    private readonly IUiTestManager uiTestManager;
    private readonly string statisticsFilename;

    public required IHaveBackgroundScheduler HaveBackgroundScheduler { get; init; }

    public required ILogger Logger { get; init; }

    public required ISentStatisticListener SentStatisticListener { get; init; }

    public required IMultiStatisticEnricher MultiStatisticsEnricher { get; init; }

    public required IWindowsStatisticConverter WindowsStatisticConverter { get; init; }

    public StatisticSenderToFile(IUiTestManager uiTestManager)
    {
        this.uiTestManager = uiTestManager;
        statisticsFilename = Path.Combine(this.uiTestManager.DataDirectory, "stats.data");
    }

    public void SendStatisticInBackground(Statistic statistic)
    {
        // Each statistic is scheduled as its own work item, so several writes may run at once.
        HaveBackgroundScheduler.BackgroundScheduler.Schedule(() => SaveStatistic(statistic));
    }

    public Task SendStatisticImmediatelyAsync(Statistic statistic)
    {
        // The write finishes before the already-completed task is returned, so any awaiting code
        // sees the file already updated.
        SaveStatistic(statistic);

        return Task.CompletedTask;
    }

    private void SaveStatistic(Statistic statistic)
    {
        var dto = EnrichAndSerializeStatistic(statistic);

        // The warning is logged here as well as inside conversion. No sent statistic is published
        // for a dropped item.
        if (dto == null)
        {
            Logger.Warning("Could not enrich and convert statistic '{Statistic}' for writing",
                statistic.GetType().Name);

            return;
        }

        try
        {
            var jsonString = jsonConvert.Serialize(dto, Formatting.Indented);

            // Appends are serialised because background and immediate writes can target the same
            // file concurrently. JSON serialisation runs outside the lock to keep it short.
            lock (ioLock)
            {
                uiTestManager.AppendFile(statisticsFilename, jsonString);
            }

            // This call is inside the try block, so if the listener throws, the catch logs it as a
            // write failure and reports the statistic again as failed.
            SentStatisticListener.CreateAndPublishSentStatistic(dto, true);
        }
        catch (Exception ex)
        {
            Logger.Warning("Could not write statistic '{Statistic}' to file: {Exception}",
                statistic.GetType().Name, ex);

            SentStatisticListener.CreateAndPublishSentStatistic(dto, false);
        }
    }

    private Pb.Analytics.Windows.WindowsStatistic? EnrichAndSerializeStatistic(Statistic statistic)
    {
        try
        {
            MultiStatisticsEnricher.Enrich(statistic);

            var converted = WindowsStatisticConverter.Convert(statistic);

            // Unlike the gRPC sender, an unknown statistic is logged here as a warning rather than
            // an error.
            if (converted == null || converted.EventId == Pb.Analytics.Windows.EventID.Undefined)
            {
                Logger.Warning("Unknown Statistic {Statistic}", statistic.GetType().Name);

                return null;
            }

            return converted;
        }
        catch (Exception ex)
        {
            Logger.Warning("Create Statistic failed: {Exception}", ex);
        }

        return null;
    }

    /// <summary>
    /// Writes are not buffered, so there is nothing to drain. Work items already on the background
    /// scheduler are not awaited.
    /// </summary>
    public void Flush()
    {
    }

    public void Dispose()
    {
    }
}
