using System;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Represents a snapshot of a text to be translated originating from the clipboard.
    /// </summary>
    public class ClipboardShortcutText : ShortcutText
    {
        /// <summary>
        /// Gets an <see cref="ClipboardShortcutText"/> object representing an empty text copied to the clipboard.
        /// </summary>
        public static readonly ClipboardShortcutText Empty = new ClipboardShortcutText(-1, IntPtr.Zero, -1, string.Empty);

        /// <summary>
        /// The sequence number records the clipboard state at copy time; the Empty instance uses -1
        /// for the process, the sequence number and a zero handle.
        /// </summary>
        public ClipboardShortcutText(int sourceProcessId, nint activeWindowHandle, int sequenceNumber, string text)
            : base(sourceProcessId, activeWindowHandle, text)
        {
            // Stored as given; this class never compares it with the live clipboard.
            SequenceNumber = sequenceNumber;
        }

        /// <summary>
        /// Gets the clipboard's sequence number when the text was copied/cut.
        /// </summary>
        public int SequenceNumber { get; }
    }
}
