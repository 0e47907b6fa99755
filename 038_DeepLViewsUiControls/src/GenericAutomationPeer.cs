using System.Windows;
using System.Windows.Automation.Peers;

namespace DeepL.Views.Ui.Controls;

/// <summary>
/// Makes a plain element and its children visible to UI automation, named after the element's
/// class.
/// </summary>
public class GenericAutomationPeer : FrameworkElementAutomationPeer
{
    public GenericAutomationPeer(FrameworkElement owner) : base(owner)
    {
    }

    protected override string GetClassNameCore() => Owner.GetType().Name;
}
