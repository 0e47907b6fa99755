using DeepL.Models.Translator;
using DeepL.Utilities.DI;

namespace DeepL.Views.Clipboard;

/// <summary>
/// The Windows clipboard: Copy sets the text (throwing while another application holds the
/// clipboard open); Paste sends Ctrl+V to the foreground window.
/// </summary>
internal sealed class ClipboardNative : IClipboardNative, IContainerInstance
{
    public void Copy(string text) => System.Windows.Clipboard.SetText(text);

    public void Paste() => System.Windows.Forms.SendKeys.SendWait("^v");
}
