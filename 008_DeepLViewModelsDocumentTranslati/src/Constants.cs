/*
 * Holds shared document-translation settings: the grace time that blocks reopening the popup right
 * after it closes, and a day count.
 */
using System;

namespace DeepL.ViewModels.DocumentTranslation
{
    public static class Constants
    {
        public static readonly TimeSpan PopupCloseGraceTime = TimeSpan.FromMilliseconds(150);
        public const int TryDeepLProDays = 30;
    }
}
