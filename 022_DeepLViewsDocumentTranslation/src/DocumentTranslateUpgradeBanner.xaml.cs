/*
 * Upgrade banner code-behind: loads its XAML and binds the injected upgrade banner view model as
 * DataContext.
 */
using DeepL.ViewModels.DocumentTranslation.Banners;
using JetBrains.Annotations;

namespace DeepL.Views.DocumentTranslation;

[UsedImplicitly]
public partial class DocumentTranslateUpgradeBanner
{
    public DocumentTranslateUpgradeBanner(IDocumentTranslateUpgradeBannerViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
