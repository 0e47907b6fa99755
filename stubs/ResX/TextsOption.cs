// Stand-in for the option type that the MrMeeseeks.ResXToViewModelGenerator source generator
// generates: one language the texts can be shown in.
using System.Globalization;

namespace MrMeeseeks.ResXToViewModelGenerator;

public sealed class TextsOption
{
    public TextsOption(CultureInfo cultureInfo)
    {
        CultureInfo = cultureInfo;
    }

    public CultureInfo CultureInfo { get; }
}
