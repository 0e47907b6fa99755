/*
 * Provides the voice page's bindable texts, banner and two commands. The banner variant follows
 * user features and feature-gate loading. Both streams are moved onto the main scheduler before
 * they change properties. All texts are read from the current texts view model, so a language
 * change refreshes every binding at once. Each command publishes a voice statistic and then opens
 * an external page.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Routing;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.MainWindow;

internal sealed class VoicePageViewModel : ViewModelBase, IVoicePageViewModel, IContainerInstance, IDisposable
{
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    private readonly IEventPublisher        eventPublisher;
    private readonly IDisplayExternalSites  displayExternalSites;
    /// <summary>
    /// Backing field for IsVariantB; it stays false until the first feature update arrives.
    /// </summary>
    private          bool                   isVariantB;
    private readonly CompositeDisposable    compositeDisposable = new();

    public VoicePageViewModel(
        IVoiceTabEligibility voiceTabEligibility,
        ICurrentUserFeatures currentUserFeatures,
        IRouteConfiguration routeConfiguration,
        IDisplayExternalSites displayExternalSites,
        ICurrentTextsViewModel currentTextsViewModel,
        IHaveMainScheduler haveMainScheduler,
        IEventPublisher eventPublisher)
    {
        this.currentTextsViewModel = currentTextsViewModel;
        this.eventPublisher        = eventPublisher;
        this.displayExternalSites  = displayExternalSites;

        // Both commands share OpenPage and differ only in the statistic action and the route URL
        // they pass.
        DownloadCommand = new SimpleCommand(() => OpenPage(VoiceStatistic.Action.OpenedDownloadPage, routeConfiguration.VoiceAppPageUrl));
        TryNowCommand   = new SimpleCommand(() => OpenPage(VoiceStatistic.Action.OpenedMeetingsTab, routeConfiguration.VoiceMeetingsPageUrl));

        // The variant is recomputed on every user-feature change and on every gates-loaded signal.
        // StartWith lets CombineLatest emit on the first feature update without waiting for the
        // gates to load; only the feature value is used, because the gate signal is just a
        // trigger.
        currentUserFeatures
            .ObserveUserFeatureChanges
            .CombineLatest(voiceTabEligibility.ObserveGatesLoaded.StartWith(Unit.Default), (userFeatures, _) => userFeatures)
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(userFeatures => { IsVariantB = voiceTabEligibility.IsVariantBFor(userFeatures); })
            .DisposeLaterBy(compositeDisposable);

        // Raising PropertyChanged with an empty name tells bindings that every property may have
        // changed, which refreshes all text properties after a language switch.
        currentTextsViewModel
            .ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts))
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => RaisePropertyChanged(string.Empty))
            .DisposeLaterBy(compositeDisposable);
    }

    public bool IsVariantB
    {
        get => isVariantB;
        // BannerTitle and BannerText depend on the variant, so they are raised only when the value
        // actually changes.
        private set
        {
            if (SetAndRaisePropertyChanged(ref isVariantB, value))
            {
                RaisePropertyChanged(nameof(BannerTitle));
                RaisePropertyChanged(nameof(BannerText));
            }
        }
    }

    public string Heading => currentTextsViewModel.CurrentTexts.voicePage_heading;

    public string MeetingsEyebrow => currentTextsViewModel.CurrentTexts.voicePage_meetings_eyebrow;
    public string MeetingsTitle => currentTextsViewModel.CurrentTexts.voicePage_meetings_title;
    public string MeetingsDescription => currentTextsViewModel.CurrentTexts.voicePage_meetings_description;
    /// <summary>
    /// A new array is built on each read. The fourth entry is the same languages text that
    /// ConversationsBenefits uses.
    /// </summary>
    public IReadOnlyList<string> MeetingsBenefits => new[]
    {
        currentTextsViewModel.CurrentTexts.voicePage_meetings_benefit1,
        currentTextsViewModel.CurrentTexts.voicePage_meetings_benefit2,
        currentTextsViewModel.CurrentTexts.voicePage_meetings_benefit3,
        currentTextsViewModel.CurrentTexts.voicePage_benefit_languages,
    };

    public string ConversationsEyebrow => currentTextsViewModel.CurrentTexts.voicePage_conversations_eyebrow;
    public string ConversationsTitle => currentTextsViewModel.CurrentTexts.voicePage_conversations_title;
    public string ConversationsDescription => currentTextsViewModel.CurrentTexts.voicePage_conversations_description;
    public IReadOnlyList<string> ConversationsBenefits => new[]
    {
        currentTextsViewModel.CurrentTexts.voicePage_conversations_benefit1,
        currentTextsViewModel.CurrentTexts.voicePage_conversations_benefit2,
        currentTextsViewModel.CurrentTexts.voicePage_conversations_benefit3,
        currentTextsViewModel.CurrentTexts.voicePage_benefit_languages,
    };

    /// <summary>
    /// Variant B shows the try-now texts; otherwise the download texts are shown.
    /// </summary>
    public string BannerTitle => IsVariantB ? currentTextsViewModel.CurrentTexts.voicePage_tryNow_title : currentTextsViewModel.CurrentTexts.voicePage_download_title;
    public string BannerText => IsVariantB ? currentTextsViewModel.CurrentTexts.voicePage_tryNow_text : currentTextsViewModel.CurrentTexts.voicePage_download_text;
    public string DownloadButtonText => currentTextsViewModel.CurrentTexts.voicePage_download_button;
    public string TryNowButtonText => currentTextsViewModel.CurrentTexts.voicePage_tryNow_button;
    public ICommand DownloadCommand { get; }
    public ICommand TryNowCommand { get; }

    /// <summary>
    /// The statistic is published before the external site is opened, so it is recorded even if
    /// opening the site fails.
    /// </summary>
    private void OpenPage(VoiceStatistic.Action action, Utilities.Url.IUrl url)
    {
        eventPublisher.Publish(new VoiceStatistic(action));
        displayExternalSites.ShowExternalSite(url, ViewOpenedKind.VoiceParentInSettingsInNav);
    }

    public void Dispose()
    {
        compositeDisposable.Dispose();
    }
}
