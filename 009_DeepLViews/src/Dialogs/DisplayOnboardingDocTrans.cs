using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Onboarding.Display;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.Dialogs;

/// <summary>
/// This version has no onboarding view: the document translation's onboarding is its drop area's hint,
/// in a message box.
/// </summary>
internal class DisplayOnboardingDocTrans(
    IDisplayMessageBox displayMessageBox,
    IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory,
    ICurrentTextsViewModel currentTextsViewModel) : IDisplayOnboardingDocTrans
{
    public void Display()
    {
        var texts = currentTextsViewModel.CurrentTexts;
        displayMessageBox.ShowDialog(
            texts.deepl,
            string.Format(texts.doctrans_drag_area_text_generic, texts.doctrans_drag_area_text_generic_bold1, texts.doctrans_drag_area_text_generic_bold2),
            messageBoxButtonInfoFactory.CreateOk());
    }
}
