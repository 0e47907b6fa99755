/*
 * Adds no members; it only gives UrlQuery a type of its own.
 */
using DeepL.Utilities.Url;

namespace DeepL.ViewModels.Translator.Browser
{
	public class BrowserUrlQuery : UrlQuery
	{
	}
}
