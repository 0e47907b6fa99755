using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using DeepL.Utilities.Logging;
using DeepL.Models.Browser;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Writes text through the native clipboard. The clipboard can be held open by another
    /// application for a moment, which fails the write; a retry waits 100 ms, three tries at most.
    /// </summary>
    internal class ClipboardWriter : IClipboardWriter
    {
        private const int maxAttempts = 3;

        private readonly IClipboardNative clipboardNative;
        private readonly ILogger logger;

        public ClipboardWriter(IClipboardNative clipboardNative, ILogger logger)
        {
            this.clipboardNative = clipboardNative;
            this.logger = logger;
        }

        public async Task<bool> WriteTextToClipboardAsync(string text, bool retry)
        {
            for (var attempt = 1; ; ++attempt)
            {
                try
                {
                    clipboardNative.Copy(text);
                    return true;
                }
                catch (ExternalException) when (retry && attempt < maxAttempts)
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(100));
                }
                catch (ExternalException exception)
                {
                    logger.Warning("Could not write to the clipboard: {Exception}", exception);
                    return false;
                }
            }
        }
    }
}
