using System.ComponentModel;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.ImageTranslation;

/// <summary>
/// The image translation screen; raises PropertyChanged when the target language changes.
/// </summary>
public interface IImageTranslationViewModel : INotifyPropertyChanged
{
    CultureViewModel SelectedTargetLanguage { get; }
}
