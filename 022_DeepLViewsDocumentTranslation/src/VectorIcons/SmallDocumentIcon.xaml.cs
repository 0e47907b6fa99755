/*
 * Small document icon control; the constructor only loads the XAML.
 */
namespace DeepL.Views.DocumentTranslation.VectorIcons;

public partial class SmallDocumentIcon
{
    public SmallDocumentIcon()
    {
        InitializeComponent();
    }
}
