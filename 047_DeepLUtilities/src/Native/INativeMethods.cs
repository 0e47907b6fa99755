using System;

namespace DeepL.Utilities.Native
{
    /// <summary>
    /// The Windows functions the app calls directly.
    /// </summary>
    public interface INativeMethods
    {
        bool SetForegroundWindow(IntPtr windowHandle);

        /// <summary>
        /// The window with the keyboard focus in this thread's windows; zero if none.
        /// </summary>
        IntPtr GetFocusedWindow();

        bool IsChildWindow(IntPtr parentWindowHandle, IntPtr windowHandle);

        /// <summary>
        /// Puts the window behind all other windows without activating it.
        /// </summary>
        void SendWindowToBack(IntPtr windowHandle);

        /// <summary>
        /// Turns the window's show and hide animations off or on again.
        /// </summary>
        void SetWindowTransitionsDisabled(IntPtr windowHandle, bool disabled);

        /// <summary>
        /// True if the file carries a valid Authenticode signature from a trusted publisher.
        /// </summary>
        bool VerifyEmbeddedSignature(string filePath);
    }
}
