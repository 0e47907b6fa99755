/*
 * Bundles three read-only double thresholds, which the constructor sets once and nothing changes
 * afterwards.
 */
namespace DeepL.ViewModels.MainWindow;

internal sealed class ShrinkModeThreasholds
{
    public double ShrinkLessModeThreashold { get; }

    public double ShrinkModeThreashold { get; }

    public double ShrinkMoreModeThreashold { get; }

    /// <summary>
    /// Arguments map by position to the three properties, and nothing checks their order or range.
    /// </summary>
    public ShrinkModeThreasholds(double less, double normal, double moreMode)
    {
        this.ShrinkLessModeThreashold = less;
        this.ShrinkModeThreashold = normal;
        this.ShrinkMoreModeThreashold = moreMode;
    }
}
