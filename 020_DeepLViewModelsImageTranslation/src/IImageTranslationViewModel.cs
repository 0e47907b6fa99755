using System.ComponentModel;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.ImageTranslation;

/// <summary>
/// The image translation screen; raises PropertyChanged when the target language changes.
/// </summary>
public interface IImageTranslationViewModel : INotifyPropertyChanged
{
    /// <summary>The languages of the target picker.</summary>
    CultureViewModel[] TargetLanguages { get; }

    CultureViewModel SelectedTargetLanguage { get; set; }
}
