/*
 * Builds user-agent strings from app info as "name/version", or the same followed by the OS
 * version in parentheses, read fresh each time.
 */
using DeepL.Models.Account;
using DeepL.Models.App;

namespace DeepL.ViewModels.Translator.Browser
{
	internal class DeepLUserAgent : IDeepLUserAgentWithoutOS, IDeepLUserAgentWithOS
	{
		private readonly IAppInfo appInfo;

		public string WithOS => $"{WithoutOS} ({appInfo.OSVersion})";

		public string WithoutOS => $"{appInfo.AppName}/{appInfo.Version}";

		public DeepLUserAgent(IAppInfo appInfo)
		{
			this.appInfo = appInfo;
		}
	}
}
