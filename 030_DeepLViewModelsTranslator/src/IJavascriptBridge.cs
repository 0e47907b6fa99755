/*
 * Declares an object bound into a browser under a name for page scripts.
 */
namespace DeepL.ViewModels.Translator
{
	public interface IJavascriptBridge
	{
		string BoundObjectName { get; }

		void BindToBrowser(IBrowserOwner browserWindow);
	}
}
