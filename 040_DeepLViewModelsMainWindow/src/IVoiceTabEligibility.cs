using System;
using System.Reactive;
using DeepL.Models.Oidc.Api;

namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// Whether the voice tab is shown, and which banner variant the voice page uses.
/// </summary>
public interface IVoiceTabEligibility
{
    IObservable<Unit> ObserveGatesLoaded { get; }

    bool IsVariantBFor(UserFeatures userFeatures);

    bool IsVoiceTabAvailableFor(UserFeatures userFeatures);
}
