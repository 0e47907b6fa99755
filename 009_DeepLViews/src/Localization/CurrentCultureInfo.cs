using System.Globalization;
using DeepL.Utilities.Culture;
using DeepL.Utilities.DI;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.Localization
{
    /// <summary>
    /// The culture of the texts the user chose for the app.
    /// </summary>
    public sealed class CurrentCultureInfo : ICurrentCultureInfo, IContainerInstance
    {
        private readonly ICurrentTextsViewModel currentTextsViewModel;

        public CurrentCultureInfo(ICurrentTextsViewModel currentTextsViewModel)
        {
            this.currentTextsViewModel = currentTextsViewModel;
        }

        public CultureInfo CurrentCulture => currentTextsViewModel.CurrentOption.CultureInfo;
    }
}
