using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using DeepL.Utilities.DI;

namespace DeepL.Views.Helper
{
    /// <summary>
    /// Gives every element with an automation id and no tooltip of its own its automation id as tooltip
    /// when the mouse enters it.
    /// </summary>
    internal sealed class AutomationIdToolTipChecker : IAutomationIdToolTipChecker, IContainerInstance
    {
        public AutomationIdToolTipChecker()
        {
            EventManager.RegisterClassHandler(typeof(FrameworkElement), UIElement.MouseEnterEvent, new MouseEventHandler(OnMouseEnter));
        }

        private static void OnMouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement { ToolTip: null } element
                && AutomationProperties.GetAutomationId(element) is { Length: > 0 } automationId)
            {
                element.ToolTip = automationId;
            }
        }
    }
}
