using System.Windows.Controls;
using DeepL.Views.DocumentTranslation;

namespace DeepL.Views.DocTrans
{
    /// <summary>
    /// The document translation tab: 022's document translation control.
    /// </summary>
    public sealed class DocTransWebView : UserControl
    {
        public DocTransWebView(DocumentTranslateControl documentTranslateControl)
        {
            Content = documentTranslateControl;
        }
    }
}
