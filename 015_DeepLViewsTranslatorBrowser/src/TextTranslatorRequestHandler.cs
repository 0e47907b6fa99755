using DeepL.Views.Browser;

namespace DeepL.Views.Translator.Browser;

/// <summary>
/// Request handler of the translator page; every navigation goes on.
/// </summary>
public class TextTranslatorRequestHandler : AbstractDeepLRequestHandler
{
}
