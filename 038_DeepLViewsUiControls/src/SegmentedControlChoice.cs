/*
 * Names which of two segments, left or right, is chosen.
 */
using System.Windows.Controls;

namespace DeepL.Views.Ui.Controls;

public enum SegmentedControlChoice
{
    Left,
    Right
}
