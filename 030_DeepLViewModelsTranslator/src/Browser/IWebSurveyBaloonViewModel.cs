/*
 * Declares a survey balloon's visibility, commands to close it or open the survey, and an
 * optional-statistic close.
 */
using System.Windows.Input;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IWebSurveyBaloonViewModel
	{
		bool IsSurveyBaloonVisible { get; }

		ICommand CloseSurveyBaloonCommand { get; }

		ICommand ShowSurveyCommand { get; }

		void CloseSurveyBaloon(bool sendStatistic);
	}
}
