/*
 * Word vector icon control; the constructor only loads the XAML.
 */
namespace DeepL.Views.DocumentTranslation.VectorIcons;

public partial class WordIconModern
{
    public WordIconModern()
    {
        InitializeComponent();
    }
}
