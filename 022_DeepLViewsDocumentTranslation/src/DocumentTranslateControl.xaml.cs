/*
 * Builds the document translation tab. A context object holds five view models and becomes the
 * DataContext, and the constructor puts the injected child views into named placeholder content
 * controls. After the first Loaded event, a change to the current texts or to the promotion
 * hyperlink text rebuilds the promotion and pro banner text blocks on the main scheduler, and the
 * rebuild also runs once straight away. The first time the control becomes visible while the
 * promotion banner is visible, a displayed statistic is sent.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.DocumentTranslation.Banners;
using DeepL.ViewModels.DocumentTranslation.Formality;
using DeepL.ViewModels.DocumentTranslation.Quota;
using DeepL.Views.DocumentTranslation.Formality;
using DeepL.Views.Helper;
using DeepL.Views.Oidc;
using JetBrains.Annotations;
using MrMeeseeks.ResXToViewModelGenerator;
using WPFCurrentTextsViewModel = MrMeeseeks.ResXToViewModelGenerator.ICurrentTextsViewModel;

namespace DeepL.Views.DocumentTranslation;

/// <summary>
/// The five view models the control's XAML binds to, since the control uses this context as its
/// DataContext.
/// </summary>
public interface IDocumentTranslateControlContext
{
    IDocumentTranslateQuotaViewModel QuotaViewModel { get; }
    IFormalitiesViewModel FormalitiesViewModel { get; }
    IDocumentTranslatePromotionBannerViewModel PromotionViewModel { get; }
    WPFCurrentTextsViewModel CurrentTextsViewModel { get; }
    IDocumentTranslateProUserBannerViewModel ProUserBannerViewModel { get; }
}

/// <summary>
/// Holds the constructor arguments and exposes each one unchanged as a read-only property.
/// </summary>
[UsedImplicitly]
internal class DocumentTranslateControlContext(IDocumentTranslateQuotaViewModel quotaViewModel,
                                               IFormalitiesViewModel formalitiesViewModel,
                                               IDocumentTranslatePromotionBannerViewModel promotionViewModel,
                                               WPFCurrentTextsViewModel currentTextsViewModel,
                                               IDocumentTranslateProUserBannerViewModel proUserBannerViewModel)
    : IDocumentTranslateControlContext
{
    public IDocumentTranslateQuotaViewModel                      QuotaViewModel        { get; } = quotaViewModel;
    public IFormalitiesViewModel                                 FormalitiesViewModel  { get; } = formalitiesViewModel;
    public IDocumentTranslatePromotionBannerViewModel            PromotionViewModel    { get; } = promotionViewModel;
    public WPFCurrentTextsViewModel                              CurrentTextsViewModel { get; } = currentTextsViewModel;
    public IDocumentTranslateProUserBannerViewModel              ProUserBannerViewModel { get; }  = proUserBannerViewModel;
}

public partial class DocumentTranslateControl
{
    /// <summary>
    /// Kept so that UpdateTexts can reach the view models when a text changes, long after
    /// construction.
    /// </summary>
    private readonly IDocumentTranslateControlContext context;

    public DocumentTranslateControl(IDocumentTranslateControlContext context,
                                    DocumentMenuBar                  documentMenuBar,
                                    DocumentsOverview                docOverview,
                                    DocumentDropArea                 documentDropArea,
                                    DocumentFormalityForFreeOverlay  documentFormalityForFreeOverlay,
                                    DocumentTranslateUpgradeBanner   documentTranslateUpgradeBanner,
                                    IHaveMainScheduler               haveMainScheduler,
                                    Func<InvoluntarilyLogoutBanner>  involuntarilyLogoutBannerFactory)
    {
        this.context = context;
        // The placeholders used below are named XAML elements created here, so this call must come
        // before any of them is used.
        InitializeComponent();
        
        // The factory is called once per control, so each control holds its own logout banner
        // instance.
        InvoluntarilyLogoutBannerPlaceholder.Content = involuntarilyLogoutBannerFactory();
        DataContext                         = context;
        DocumentMenuBarPlaceholder.Content  = documentMenuBar;
        DocumentsOverviewPlaceholder.Content = docOverview;
        DocumentDropAreaPlaceholder.Content  = documentDropArea;
        DocumentFormalityForFreeOverlayPlaceholder.Content  = documentFormalityForFreeOverlay;
        DocumentTranslateUpgradeBannerPlaceholder.Content = documentTranslateUpgradeBanner;
        
        // Take(1) limits the setup to the first Loaded event. Loaded can fire again when the
        // control re-enters the visual tree, and without Take(1) each later firing would add
        // another text subscription.
        Observable.FromEventPattern<RoutedEventArgs>(this, "Loaded")
            .Take(1)
            .Subscribe(_ =>
            {
                // Both property streams are reduced to Unit because UpdateTexts reads the current
                // values itself. StartWith fills the texts once at load, before any change.
                // ObserveOn moves the work to the main scheduler because UpdateTexts builds UI
                // inlines.
                Observable.Merge(context.CurrentTextsViewModel.ObserveProperty(nameof(WPFCurrentTextsViewModel.CurrentTexts))
                                        .SelectUnit(),
                                 context.PromotionViewModel.ObserveProperty(nameof(context.PromotionViewModel.PromotionHyperlinkText))
                                        .SelectUnit()
                          )
                          .StartWith(Unit.Default)
                          .ObserveOn(haveMainScheduler.MainScheduler)
                          .Subscribe(_ => UpdateTexts())
                          .DisposeLaterByWindowClose(this);
            });

        // Both conditions are checked on the same event. If the control becomes visible while the
        // banner is hidden, that event is skipped and a later one can still count. Take(1) sends
        // the statistic at most once per control.
        Observable.FromEventPattern<DependencyPropertyChangedEventArgs>(this, "IsVisibleChanged")
            .Where(_ => IsVisible)
            .Where(_ => context.PromotionViewModel.IsPromotionBannerVisible)
            .Take(1)
            .Subscribe(_ => context.PromotionViewModel.SendDisplayedStatistic());
    }

    /// <summary>
    /// Rebuilds both formatted text blocks from the latest localized strings. It runs on every text
    /// change, so the inlines are created fresh each time rather than kept.
    /// </summary>
    private void UpdateTexts()
    {
        // FindResource throws if the key is not found. The "as Style" cast gives null if the
        // resource is some other type.
        var promotionPlaceholder = TextBlockHelper.CreateHyperlinkInline(context.PromotionViewModel.PromotionHyperlinkText,
                                                                         context.PromotionViewModel.OpenProCommand,
                                                                         FindResource("TabPromotionHyperlinkStyle") as Style);
        // Passes the localized promotion template along with three inlines: two semibold runs for
        // the free version and data security phrases, then the hyperlink.
        TabPromotionText.ReplacePlaceholderWithInline(
                                                      context.CurrentTextsViewModel.CurrentTexts.tabPromotion_useFreeTranslator,
                                                      new Run
                                                      {
                                                          Text       = context.CurrentTextsViewModel.CurrentTexts.tabPromotion_freeVersion,
                                                          FontWeight = FontWeights.SemiBold
                                                      },
                                                      new Run
                                                      {
                                                          Text       = context.CurrentTextsViewModel.CurrentTexts.tabPromotion_dataSecurity,
                                                          FontWeight = FontWeights.SemiBold
                                                      },
                                                      promotionPlaceholder
                                                     );

        // The logged-in pro banner text, with its bold part passed separately.
        ProTextBlock.ReplacePlaceholderWithBoldText(context.CurrentTextsViewModel.CurrentTexts.proBanner_loggedIn,
                                                    context.CurrentTextsViewModel.CurrentTexts.proBanner_loggedIn_bold);
    }
}
