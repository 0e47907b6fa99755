using System;

namespace DeepL.Utilities.Constants
{
    /// <summary>
    /// Timings and limits shared by the view models.
    /// </summary>
    public static class AppConstants
    {
        public static readonly TimeSpan PopupCloseGraceTime = TimeSpan.FromMilliseconds(300);
        public static readonly TimeSpan GlossaryMinLoadingInterval = TimeSpan.FromSeconds(30);
        public const int TryDeepLProDays = 30;
    }
}
