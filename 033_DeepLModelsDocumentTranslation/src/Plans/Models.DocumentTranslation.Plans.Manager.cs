/*
 * Keeps one plan per DocumentTranslationProduct, built once at construction from the provider's
 * features, and separately tracks the current user's plan. Whenever the user changes, the current
 * plan is rebuilt through the same factory from the user's own features. It is pushed through a
 * BehaviorSubject, so late subscribers receive the latest value. Dispose ends the subscription to
 * user changes.
 */
#nullable enable

using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;

namespace DeepL.Models.DocumentTranslation.Plans {
    internal sealed class DocumentTranslationPlanManager : IDocumentTranslationPlanManager, ICurrentDocumentTranslationPlan, IContainerInstance, IDisposable {
        private readonly CompositeDisposable compositeDisposable = new();
        private readonly IDictionary<DocumentTranslationProduct, IDocumentTranslationPlan> plans;
        /// <summary>
        /// Seeded in the constructor, so CurrentDocumentTranslationPlan always finds a value.
        /// </summary>
        private readonly BehaviorSubject<IDocumentTranslationPlan> currentPlanSubject;
        private readonly Func<DocumentTranslationProduct, UserFeaturesDocumentTranslation, IDocumentTranslationPlan> planFactory;
        private readonly ICurrentUser currentUser;
        public IEnumerable<DocumentTranslationProduct> DocumentTranslationProducts => plans.Keys;
        public IEnumerable<IDocumentTranslationPlan> DocumentTranslationPlans => plans.Values;
        public IDocumentTranslationPlan CurrentDocumentTranslationPlan => currentPlanSubject.Value;
        /// <summary>
        /// Computed from the user on every read rather than taken from the subject.
        /// </summary>
        public DocumentTranslationProduct CurrentDocumentTranslationProduct => DocumentTranslationProductMapper.Map(currentUser.User);
        public IObservable<IDocumentTranslationPlan> ObserveCurrentDocumentTranslationPlanChanges => currentPlanSubject.AsObservable();

        public DocumentTranslationPlanManager(IUserFeaturesDocumentTranslationProvider userFeaturesDocumentTranslationProvider,
                                              Func<DocumentTranslationProduct, UserFeaturesDocumentTranslation, IDocumentTranslationPlan> planFactory,
                                              ICurrentUser currentUser
        ) {
            // Both fields must be assigned before CreateCurrentPlanOfUser runs below, because it
            // calls planFactory and the seed reads this.currentUser.
            this.planFactory = planFactory;
            this.currentUser = currentUser;

            // Every enum value, Unspecified included, gets a plan from the provider's features, so
            // GetPlan succeeds for any defined product.
            plans = Enum.GetValues<DocumentTranslationProduct>().ToDictionary(product => product,
                                                                              product => planFactory(product,
                                                                                                     userFeaturesDocumentTranslationProvider.GetDocTransUserFeatures(product)
                                                                              )
            );
            currentPlanSubject = new BehaviorSubject<IDocumentTranslationPlan>(CreateCurrentPlanOfUser(this.currentUser.User));
            currentUser.ObserveUserChanges.Subscribe(userChange => currentPlanSubject.OnNext(CreateCurrentPlanOfUser(userChange)))
                       .DisposeLaterBy(compositeDisposable);
        }

        private IDocumentTranslationPlan CreateCurrentPlanOfUser(IUser user) {
            // Produces a new plan instance from the user's features, not the one stored in plans.
            return planFactory(DocumentTranslationProductMapper.Map(user), user.UserFeatures.DocumentTranslation);
        }

        public IDocumentTranslationPlan GetPlan(DocumentTranslationProduct accountProduct) {
            return plans[accountProduct];
        }

        public void Dispose() {
            compositeDisposable.Dispose();
        }
    }
}
