using System.Windows.Controls;

namespace DeepL.Views.MainWindow.Voice;

/// <summary>
/// The voice tab: no part of this version brings its view, so it is a blank placeholder.
/// </summary>
public sealed class VoicePage : UserControl
{
}
