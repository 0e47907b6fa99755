/*
 * The state of one browser's extension; unassigned fields read NotPresent.
 */
namespace DeepL.Models.Statistics;

public enum BrowserExtensionStatisticState
{
    NotPresent,
    Present,
    Activated,
    Disconnected,
}
