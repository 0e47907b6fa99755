/*
 * Decides whether the document translation area shows the V1 or V2 view, and recomputes that
 * choice whenever the current user changes or renews. The current user is taken first, then each
 * later change; every value is moved to the main scheduler before ViewType is set, which raises
 * property-changed for bindings. The subscription lasts until Dispose.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Helper;

namespace DeepL.ViewModels.DocumentTranslation;

internal sealed class DocTransMigrationViewModel : ViewModelBase, IDocTransMigrationViewModel
{
    public DocumentTranslationViewType ViewType { get => viewType; private set => SetAndRaisePropertyChanged(ref viewType, value); }
    private DocumentTranslationViewType viewType;

    private readonly CompositeDisposable compositeDisposable = new();

    public DocTransMigrationViewModel(IDocTransMigrationUsageSpecification usageSpecification,
        IHaveMainScheduler haveMainScheduler, ICurrentUser currentUser)
    {
        // StartWith sets ViewType at construction; without it, ViewType would keep the enum's
        // default until the first user change arrived.
        currentUser.ObserveUserChangesAndRenews
            .StartWith(currentUser.User)
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(user =>
            {
                // V1 needs both conditions: a signed-in account flagged as using legacy document
                // translation. An anonymous user always gets V2.
                ViewType = (user.UsingAnAccount && usageSpecification.IsUsingLegacyDocTrans)
                    ? DocumentTranslationViewType.V1
                    : DocumentTranslationViewType.V2;
            })
            .DisposeLaterBy(compositeDisposable);
    }

    public void Dispose()
    {
        compositeDisposable.Dispose();
    }
}
