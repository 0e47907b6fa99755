using System.Windows.Controls;

namespace DeepL.Views.Icons;

/// <summary>
/// The checkmark icon; its art is missing, so it is a blank placeholder of the icon's place.
/// </summary>
public class Checkmark : Control
{
}
