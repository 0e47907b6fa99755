using System.Collections.Generic;
using DeepL.Utilities.Http;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IABWebExperimentsCookieFactory
	{
		string AbWebExperimentsCookieName { get; }
		/// <summary>
		/// Builds one cookie carrying the whole experiment set, named AbWebExperimentsCookieName.
		/// </summary>
		ICookie CreateAbWebExperimentsCookie(IEnumerable<ABWebExperimentViewModel> experiments);
	}
}
