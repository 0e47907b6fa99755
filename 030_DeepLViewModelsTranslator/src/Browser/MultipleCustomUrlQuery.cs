/*
 * Builds a URL query from a list of name and value pairs, adding each pair in list order.
 */
using System;
using System.Collections.Immutable;
using DeepL.Utilities.Url;

namespace DeepL.ViewModels.Translator.Browser
{
	public class MultipleCustomUrlQuery : UrlQuery
	{
		public MultipleCustomUrlQuery(ImmutableList<Tuple<string, string>> queryParameters)
		{
			foreach (var queryParameter in queryParameters)
			{
				AddParameter(queryParameter.Item1, queryParameter.Item2);
			}
		}
	}
}
