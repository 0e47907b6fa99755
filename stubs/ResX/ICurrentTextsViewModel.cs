// Stand-in for the view model interface that the MrMeeseeks.ResXToViewModelGenerator source
// generator generates from Texts.resx.
using System.ComponentModel;
using DeepL.NativeApps.Windows.Texts;

namespace MrMeeseeks.ResXToViewModelGenerator;

/// <summary>
/// The texts of the current UI language; PropertyChanged names <see cref="CurrentTexts"/> and
/// <see cref="CurrentOption"/> when the language changes.
/// </summary>
public interface ICurrentTextsViewModel : INotifyPropertyChanged
{
    Texts CurrentTexts { get; }

    TextsOption CurrentOption { get; }

    IReadOnlyList<TextsOption> AvailableOptions { get; }
}
