// Stand-in for the view model that the MrMeeseeks.ResXToViewModelGenerator source generator
// generates from Texts.resx: it holds the texts of the current UI language and switches them.
using System.ComponentModel;
using System.Globalization;
using DeepL.NativeApps.Windows.Texts;
using DeepL.Utilities.DI;

namespace MrMeeseeks.ResXToViewModelGenerator;

/// <inheritdoc cref="ICurrentTextsViewModel"/>
public sealed class CurrentTextsViewModel : ICurrentTextsViewModel, IContainerInstance
{
    private TextsOption currentOption;

    public event PropertyChangedEventHandler PropertyChanged;

    public CurrentTextsViewModel()
    {
        // Only the English Texts.resx ships, so it is the one language offered.
        AvailableOptions = [new TextsOption(CultureInfo.GetCultureInfo("en"))];
        // Starts in the language of the system's UI culture when it is offered, else in the first.
        var uiCulture = CultureInfo.CurrentUICulture;
        currentOption = AvailableOptions.FirstOrDefault(option => option.CultureInfo.Equals(uiCulture))
                        ?? AvailableOptions.FirstOrDefault(option => option.CultureInfo.TwoLetterISOLanguageName == uiCulture.TwoLetterISOLanguageName)
                        ?? AvailableOptions[0];
        CurrentTexts = new Texts(currentOption.CultureInfo);
    }

    public Texts CurrentTexts { get; private set; }

    public IReadOnlyList<TextsOption> AvailableOptions { get; }

    /// <summary>
    /// Setting another language rebuilds the texts for it and notifies both properties.
    /// </summary>
    public TextsOption CurrentOption
    {
        get => currentOption;
        set
        {
            if (value is null || value.CultureInfo.Equals(currentOption.CultureInfo))
            {
                return;
            }

            currentOption = value;
            CurrentTexts = new Texts(value.CultureInfo);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentOption)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentTexts)));
        }
    }
}
