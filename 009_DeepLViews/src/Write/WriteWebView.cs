using System.Windows.Controls;

namespace DeepL.Views.Write
{
    /// <summary>
    /// The tab of the Write page: no part of this version brings its view, so it is a blank placeholder.
    /// </summary>
    public sealed class WriteWebView : UserControl
    {
    }
}
