/*
 * Backs the dialog where the user picks how a PDF is handled. Each command sets ChoiceResponse,
 * which reads Cancel until another command runs. When a non-cancel choice is made while
 * IsSavePreference is on, the matching PdfTranslateStrategy is written to the user preferences.
 */
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.OptionsHandling;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;
using System.Windows.Input;

namespace DeepL.ViewModels.DocumentTranslation.Pdf
{
    public class PdfTranslateStrategyChoiceViewModel : ViewModelBase
    {
        private PdfTranslateStrategyChoiceResponse response = PdfTranslateStrategyChoiceResponse.Cancel;
        private readonly IUserPreferencesHandling userPreferencesHandling;

        private bool isSavePreference;

        public ICurrentTextsViewModel CurrentTextsViewModel { get; }

        public bool IsSavePreference
        {
            get => isSavePreference;
            set => SetAndRaisePropertyChanged(ref isSavePreference, value);
        }

        public PdfTranslateStrategyChoiceResponse ChoiceResponse
        {
            get => response;
            private set
            {
                // Preferences are written only when the value changes. Choosing Ocr twice stores
                // it once, and turning on IsSavePreference after a choice saves nothing until the
                // choice changes.
                if (SetAndRaisePropertyChanged(ref response, value))
                {
                    if (value != PdfTranslateStrategyChoiceResponse.Cancel && IsSavePreference)
                    {
                        // Cancel is excluded above, so Unknown is reached only for values outside
                        // the enum.
                        userPreferencesHandling.PdfTranslateStrategy = value switch
                        {
                            PdfTranslateStrategyChoiceResponse.Ocr => PdfTranslateStrategy.Ocr,
                            PdfTranslateStrategyChoiceResponse.DocumentTranslate => PdfTranslateStrategy.DocumentTranslation,
                            _ => PdfTranslateStrategy.Unknown
                        };
                    }
                }
            }
        }
        
        public ICommand CancelCommand { get; }
        public ICommand OcrCommand { get; }
        public ICommand DocumentTranslateCommand { get; }

        public PdfTranslateStrategyChoiceViewModel(IUserPreferencesHandling userPreferencesHandling, ICurrentTextsViewModel currentTextsViewModel)
        {
            CurrentTextsViewModel = currentTextsViewModel;
            this.userPreferencesHandling = userPreferencesHandling;

            // Cancel is the initial value, so the first use of this command raises no change and
            // writes no preference.
            CancelCommand = new SimpleCommand(() => ChoiceResponse = PdfTranslateStrategyChoiceResponse.Cancel);
            OcrCommand = new SimpleCommand(() => ChoiceResponse = PdfTranslateStrategyChoiceResponse.Ocr);
            DocumentTranslateCommand = new SimpleCommand(() => ChoiceResponse = PdfTranslateStrategyChoiceResponse.DocumentTranslate);
        }
    }
}
