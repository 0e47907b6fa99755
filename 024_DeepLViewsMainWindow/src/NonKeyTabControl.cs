/*
 * A TabControl that skips the base Home and End key handling, so those keys do not jump between
 * tabs. Other keys behave normally.
 */
namespace DeepL.Views.MainWindow;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

public class NonKeyTabControl : TabControl
{
    private static readonly Key[] ignoredKeys = new[] { Key.Home, Key.End };
    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (!ignoredKeys.Contains(e.Key))
        {
            base.OnKeyDown(e);
        }
    }
}
