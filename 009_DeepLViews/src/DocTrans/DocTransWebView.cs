using System.Windows.Controls;

namespace DeepL.Views.DocTrans
{
    /// <summary>
    /// The document translation tab; a blank placeholder until 022's document translation control is
    /// in the build.
    /// </summary>
    public sealed class DocTransWebView : UserControl
    {
    }
}
