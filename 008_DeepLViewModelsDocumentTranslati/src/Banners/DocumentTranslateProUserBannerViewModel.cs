/*
 * Tracks whether the current user has a Pro account and exposes it as a bindable flag, together
 * with the shared localized texts. The constructor combines the user stream with the user-feature
 * stream, sets IsProUser on the main scheduler, and keeps the subscription in compositeDisposable
 * until Dispose ends it.
 */
using System;
using System.Reactive.Disposables;
using DeepL.Models.Oidc.Api;
using MrMeeseeks.ResXToViewModelGenerator;
using System.Reactive.Linq;
using DeepL.ViewModels.Helper;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;

#nullable enable

namespace DeepL.ViewModels.DocumentTranslation.Banners;

public interface IDocumentTranslateProUserBannerViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    bool IsProUser { get; }
}

internal sealed class DocumentTranslateProUserBannerViewModel : ViewModelBase, IDocumentTranslateProUserBannerViewModel, IDisposable, IContainerInstance
{
    private readonly CompositeDisposable compositeDisposable = new ();

    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    private bool isProUser;
    public bool IsProUser
    {
        get => isProUser;
        private set => SetAndRaisePropertyChanged(ref isProUser, value);
    }

    public DocumentTranslateProUserBannerViewModel(
        ICurrentUser currentUser,
        ICurrentUserFeatures currentUserFeatures,
        ICurrentTextsViewModel currentTextsViewModel,
        IHaveMainScheduler haveMainScheduler)
    {
        CurrentTextsViewModel = currentTextsViewModel;
            
        // CombineLatest emits only after both sources have produced a value, so StartWith seeds
        // each one with its current value and the flag is set right at construction.
        // DistinctUntilChanged compares the anonymous pair by value and drops a pair equal to the
        // previous one. Only the user half of the pair is read.
        currentUser.ObserveUserChangesAndRenews.StartWith(currentUser.User)
            .CombineLatest(currentUserFeatures.ObserveUserFeatureChanges.StartWith(currentUserFeatures.UserFeatures),
                (user, features) => new {user, features})
            .DistinctUntilChanged()
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(data =>
            {
                IsProUser = data.user.IsProAccount;
            }).DisposeLaterBy(compositeDisposable);
    }
    
    /// <summary>
    /// After this, user or feature changes no longer update IsProUser.
    /// </summary>
    public void Dispose()
    {
        compositeDisposable.Dispose();
    }
}
