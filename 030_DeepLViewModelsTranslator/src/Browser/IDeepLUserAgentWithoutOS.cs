/*
 * Exposes a user-agent string without operating system details, as DeepLUserAgent provides.
 */
namespace DeepL.ViewModels.Translator.Browser
{
	public interface IDeepLUserAgentWithoutOS
	{
		string WithoutOS { get; }
	}
}
