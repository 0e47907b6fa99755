using System.Windows;
using System.Windows.Controls.Primitives;

namespace DeepL.Views.Helper
{
    /// <summary>
    /// Placements for popups with custom placement.
    /// </summary>
    internal static class PopupPlacementHelper
    {
        /// <summary>
        /// The popup's top right corner at the target's bottom right corner.
        /// </summary>
        public static CustomPopupPlacement[] AlignPopupTopRightToTargetBottomRight(Size popupSize, Size targetSize, Point offset) =>
            [new Point(targetSize.Width - popupSize.Width, targetSize.Height).ToPlacement()];

        public static CustomPopupPlacement ToPlacement(this Point point) => new(point, PopupPrimaryAxis.Horizontal);

        public static T[] ToSingletonArray<T>(this T item) => [item];
    }
}
