/*
 * Declares a factory that turns a set of experiment view models into one cookie, named by a known
 * cookie name.
 */
using System.Collections.Generic;
using DeepL.Utilities.Http;
using DeepL.ViewModels.Browser.Cookies;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IABWebExperimentsCookieFactory
	{
		string AbWebExperimentsCookieName { get; }
		ICookie CreateAbWebExperimentsCookie(IEnumerable<AbWebExperimentViewModel> experiments);
	}
}
