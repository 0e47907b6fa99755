using System.Windows;

namespace DeepL.Views.Helper;

public static class DisposableExtensions
{
    /// <summary>
    /// Disposes the subscription when the window that holds the element closes; an element in no
    /// window yet disposes it when it is unloaded.
    /// </summary>
    public static void DisposeLaterByWindowClose(this IDisposable disposable, FrameworkElement element)
    {
        Window? window = Window.GetWindow(element);
        if (window is null)
        {
            element.Unloaded += (_, _) => disposable.Dispose();
            return;
        }

        window.Closed += (_, _) => disposable.Dispose();
    }
}
