/*
 * Declares one action that sets the session cookie; LoginObserver calls it on user changes.
 */
namespace DeepL.ViewModels.Translator.Browser
{
	public interface ISetSessionCookie
	{
		void SetSessionCookie();
	}
}
