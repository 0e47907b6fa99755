/*
 * Declares a browser user interface that can be told to refresh.
 */
namespace DeepL.ViewModels.Translator.Browser
{
	public interface IBrowserUI
	{
		void Refresh();
	}
}
