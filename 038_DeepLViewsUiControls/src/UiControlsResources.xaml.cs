using System.Windows;

namespace DeepL.Views.Ui.Controls;

/// <summary>
/// The templates of the notification bar and the tab promotion banner and the style of the tab
/// promotion link; merged into the application's resources, where the controls find them.
/// </summary>
public partial class UiControlsResources : ResourceDictionary
{
    public UiControlsResources()
    {
        InitializeComponent();
    }
}
