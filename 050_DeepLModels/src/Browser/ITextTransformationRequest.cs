using System.Collections.Generic;
using DeepL.Models.Translator;

namespace DeepL.Models.Browser
{
    /// <summary>
    /// A translation request as the shortcut and the popup pass it on: the text to transform, and
    /// the clipboard's formatted texts by format name.
    /// </summary>
    public interface ITextTransformationRequest : ITranslationRequest
    {
        string TextToTransform { get; }

        IReadOnlyDictionary<string, string> ClipboardFormattedTexts { get; }
    }
}
