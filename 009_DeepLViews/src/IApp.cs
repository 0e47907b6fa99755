using System.Windows.Threading;

namespace DeepL.Views
{
    /// <summary>
    /// The running app as the views see it.
    /// </summary>
    public interface IApp
    {
        Dispatcher Dispatcher { get; }
    }
}
