/*
 * Screen and window sizes; each is null until an enricher sets it.
 */
using DeepL.Utilities.Geometry;

namespace DeepL.Models.Statistics;

public sealed class ResolutionInformation
{
    public Size? ScreenInfo { get; set; }

    public Size? WindowInfo { get; set; }
}
