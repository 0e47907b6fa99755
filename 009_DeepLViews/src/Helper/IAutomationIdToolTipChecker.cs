namespace DeepL.Views.Helper
{
    /// <summary>
    /// While it lives, elements show their automation id as tooltip (for testers, with the hidden menu).
    /// </summary>
    public interface IAutomationIdToolTipChecker
    {
    }
}
