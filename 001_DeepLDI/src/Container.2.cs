/*
 * Part of a dependency-injection container built on MrMeeseeks.DIE. The four explicit
 * IDisposableRange_0_9 properties give the library's dispose utilities access to the container's
 * disposal state: the transient-scope list, the stack of per-resolution disposal stacks, and the
 * user-defined disposable bags. Each CreateMultiIEnumerable method is a lazy iterator that builds
 * or fetches the implementations of one interface, in a fixed order, only as the caller
 * enumerates. Objects that need later disposal are pushed onto the per-resolution ConcurrentStack
 * passed in by the caller. The lazy theming view model is resolved through its own guarded path,
 * which uses the shared resolution counter, disposed flag and transient-scope lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using MrMeeseeks.DIE;

namespace DeepL.DI
{
    sealed partial class Container :
        global::MrMeeseeks.DIE.IDisposableRange_0_9,
        global::System.IAsyncDisposable,
        global::System.IDisposable
        , Container.ITransientScope_1_27
    {
        /// <summary>
        /// Returns a snapshot array rather than the live list, so the disposing code can walk the
        /// transient scopes while other threads keep adding to transientScopeDisposal_1_23 under
        /// the same lock.
        /// </summary>
        object[] global::MrMeeseeks.DIE.IDisposableRange_0_9.TransientScopes_0_12
        { 
            get
            {
                // The lock is taken before copying because List-style ToArray is not safe against
                // a concurrent AddRange, such as the one in the lazy theming factory below.
                transientScopeDisposalLock_1_24.Wait();
                try
                {
                    // ToArray copies the elements, so the array stays fixed even if scopes are
                    // added after the lock is released. With no transient scopes it is simply an
                    // empty array.
                    return transientScopeDisposal_1_23.ToArray();
                }
                finally
                {
                    // Releasing in finally keeps the lock from staying held if the copy throws; a
                    // leaked hold would block every later resolution that registers transient
                    // scopes.
                    transientScopeDisposalLock_1_24.Release();
                }
            }
        }
        /// <summary>
        /// Exposes the container's stack of disposal stacks directly, with no lock, because
        /// ConcurrentStack is thread-safe. Each completed resolution pushes its own inner stack
        /// here, for example the theming factory pushes private_local_vm.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentStack<global::System.Collections.Concurrent.ConcurrentStack<object>> global::MrMeeseeks.DIE.IDisposableRange_0_9.Disposables_0_13
        { 
            get
            {
                return _disposal_1_5;
            }
        }
        /// <summary>
        /// Gives the dispose utilities the bag of user-registered synchronous disposables; the bag
        /// is returned as is, not copied.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentBag<global::System.IDisposable> global::MrMeeseeks.DIE.IDisposableRange_0_9.UserDefinedSyncDisposables_0_14
        { 
            get
            {
                return concurrentBag_1_3;
            }
        }
        /// <summary>
        /// Same as the synchronous bag, but for IAsyncDisposable instances, which the library can
        /// await during asynchronous disposal.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentBag<global::System.IAsyncDisposable> global::MrMeeseeks.DIE.IDisposableRange_0_9.UserDefinedAsyncDisposables_0_15
        { 
            get
            {
                return concurrentBag_1_4;
            }
        }
        /// <summary>
        /// Yields 50 statistic mappers, each constructed with new, so every enumeration creates
        /// fresh instances in this fixed order. Nothing is pushed onto concurrentStack_566_0, so
        /// these mappers are not tracked for disposal by the container.
        /// </summary>
        private System.Collections.Generic.IEnumerable<global::DeepL.Rpc.Statistics.IStatisticMapper> CreateMultiIEnumerable_566_2(System.Collections.Concurrent.ConcurrentStack<object> concurrentStack_566_0, System.Collections.Generic.List<object> list_566_1)
        {
            // Because this is an iterator, each mapper is constructed only when enumeration
            // reaches it. A caller that stops after three items never creates the remaining 47.
            global::DeepL.Rpc.Statistics.IStatisticMapper local_as = new global::DeepL.Rpc.Statistics.Mappers.TabPromotionBannerStatisticMapper();
            yield return local_as;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_by = new global::DeepL.Rpc.Statistics.Mappers.DownloadStatisticMapper();
            yield return local_by;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_do = new global::DeepL.Rpc.Statistics.Mappers.BurgerMenuStatisticMapper();
            yield return local_do;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_if = new global::DeepL.Rpc.Statistics.Mappers.OnboardingWizardStatisticMapper();
            yield return local_if;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_in = new global::DeepL.Rpc.Statistics.Mappers.InstalledStatisticMapper();
            yield return local_in;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_is = new global::DeepL.Rpc.Statistics.Mappers.AppQuitStatisticMapper();
            yield return local_is;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_on = new global::DeepL.Rpc.Statistics.Mappers.B2BBlockUsageWallStatisticMapper();
            yield return local_on;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_or = new global::DeepL.Rpc.Statistics.Mappers.CopyStatisticMapper();
            yield return local_or;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_ut = new global::DeepL.Rpc.Statistics.Mappers.PdfDetectionStatisticMapper();
            yield return local_ut;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_uu = new global::DeepL.Rpc.Statistics.Mappers.SurveyStatisticMapper();
            yield return local_uu;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_uv = new global::DeepL.Rpc.Statistics.Mappers.LocalNotificationStatisticMapper();
            yield return local_uv;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_uw = new global::DeepL.Rpc.Statistics.Mappers.AssistantStatisticMapper();
            yield return local_uw;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_ux = new global::DeepL.Rpc.Statistics.Mappers.ViewOpenedStatisticMapper();
            yield return local_ux;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_uy = new global::DeepL.Rpc.Statistics.Mappers.MiniDeepLQuickTranslateStatisticMapper();
            yield return local_uy;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_uz = new global::DeepL.Rpc.Statistics.Mappers.TabSwitchStatisticMapper();
            yield return local_uz;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_va = new global::DeepL.Rpc.Statistics.Mappers.ExcludedApplicationStatisticMapper();
            yield return local_va;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vb = new global::DeepL.Rpc.Statistics.Mappers.TranslationHistoryAmountStatisticMapper();
            yield return local_vb;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vc = new global::DeepL.Rpc.Statistics.Mappers.AccountBarStatisticMapper();
            yield return local_vc;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vd = new global::DeepL.Rpc.Statistics.Mappers.ImageTextDetectionStatisticMapper();
            yield return local_vd;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_ve = new global::DeepL.Rpc.Statistics.Mappers.SidebarStatisticMapper();
            yield return local_ve;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vf = new global::DeepL.Rpc.Statistics.Mappers.FeatureIntroductionStatisticMapper();
            yield return local_vf;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vg = new global::DeepL.Rpc.Statistics.Mappers.TranslationHistoryStatisticMapper();
            yield return local_vg;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vh = new global::DeepL.Rpc.Statistics.Mappers.ClickoutStatisticMapper();
            yield return local_vh;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vi = new global::DeepL.Rpc.Statistics.Mappers.UserSettingsStatisticMapper();
            yield return local_vi;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vj = new global::DeepL.Rpc.Statistics.Mappers.ExternalStatisticMapper();
            yield return local_vj;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vk = new global::DeepL.Rpc.Statistics.Mappers.DocTransGlossaryStatisticMapper();
            yield return local_vk;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vl = new global::DeepL.Rpc.Statistics.Mappers.ImageTranslationStatisticMapper();
            yield return local_vl;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vm = new global::DeepL.Rpc.Statistics.Mappers.InactiveSubscriptionStatisticMapper();
            yield return local_vm;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vn = new global::DeepL.Rpc.Statistics.Mappers.OpenedStatisticMapper();
            yield return local_vn;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vo = new global::DeepL.Rpc.Statistics.Mappers.FeaturesModalStatisticMapper();
            yield return local_vo;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vp = new global::DeepL.Rpc.Statistics.Mappers.UninstalledStatisticMapper();
            yield return local_vp;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vq = new global::DeepL.Rpc.Statistics.Mappers.InsertStatisticMapper();
            yield return local_vq;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vr = new global::DeepL.Rpc.Statistics.Mappers.TranslationHistoryBackClickStatisticMapper();
            yield return local_vr;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vs = new global::DeepL.Rpc.Statistics.Mappers.NativeMessageReceivedStatisticMapper();
            yield return local_vs;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vt = new global::DeepL.Rpc.Statistics.Mappers.PdfFileDroppedStatisticMapper();
            yield return local_vt;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vu = new global::DeepL.Rpc.Statistics.Mappers.ShortcutTriggeredStatisticMapper();
            yield return local_vu;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vv = new global::DeepL.Rpc.Statistics.Mappers.MiniDeepLQuickWriteStatisticMapper();
            yield return local_vv;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vw = new global::DeepL.Rpc.Statistics.Mappers.ClosedStatisticMapper();
            yield return local_vw;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vx = new global::DeepL.Rpc.Statistics.Mappers.UserBadgeMenuStatisticMapper();
            yield return local_vx;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vy = new global::DeepL.Rpc.Statistics.Mappers.SpeechStatisticMapper();
            yield return local_vy;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_vz = new global::DeepL.Rpc.Statistics.Mappers.UpdateNotificationStatisticMapper();
            yield return local_vz;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wa = new global::DeepL.Rpc.Statistics.Mappers.OidcStatisticMapper();
            yield return local_wa;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wb = new global::DeepL.Rpc.Statistics.Mappers.DocTransFormalityStatisticMapper();
            yield return local_wb;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wc = new global::DeepL.Rpc.Statistics.Mappers.ReinstalledStatisticMapper();
            yield return local_wc;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wd = new global::DeepL.Rpc.Statistics.Mappers.SignUpStatisticMapper();
            yield return local_wd;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_we = new global::DeepL.Rpc.Statistics.Mappers.SystemNotificationStatisticMapper();
            yield return local_we;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wf = new global::DeepL.Rpc.Statistics.Mappers.UiLanguageChangedStatisticMapper();
            yield return local_wf;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wg = new global::DeepL.Rpc.Statistics.Mappers.MiniDeepLWindowStatisticMapper();
            yield return local_wg;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wh = new global::DeepL.Rpc.Statistics.Mappers.AppStartedStatisticMapper();
            yield return local_wh;
            global::DeepL.Rpc.Statistics.IStatisticMapper local_wi = new global::DeepL.Rpc.Statistics.Mappers.TranslationHistoryClickStatisticMapper();
            yield return local_wi;
            // Ends the sequence explicitly after the last mapper; enumeration then reports no more
            // items.
            yield break;
        }
        /// <summary>
        /// Yields the statistic enrichers in a fixed order, mixing freshly constructed enrichers
        /// with instances fetched through GetContainerInstance methods. Because the body runs
        /// lazily, the pushes onto concurrentStack_567_0 happen only when enumeration passes them.
        /// Each full enumeration creates new enricher objects and pushes the same two observers
        /// again.
        /// </summary>
        private System.Collections.Generic.IEnumerable<global::DeepL.Models.Statistics.IStatisticEnricher> CreateMultiIEnumerable_567_2(System.Collections.Concurrent.ConcurrentStack<object> concurrentStack_567_0, System.Collections.Generic.List<object> list_567_1)
        {
            global::DeepL.Models.Statistics.IStatisticEnricher local_as = new global::DeepL.Models.Statistics.Enricher.AppInfoStatisticEnricher((global::DeepL.Models.App.IAppInfo)GetContainerInstanceAppInfo_45_0());
            yield return local_as;
            // The screen size observer is fetched from a GetContainerInstance method and not
            // pushed for disposal here. The window size observer on the next line is newly built,
            // so that one is tracked on the caller's stack.
            global::DeepL.Views.Statistics.ScreenSizeObserver local_vh = GetContainerInstanceScreenSizeObserver_691_0();
            global::DeepL.Views.Statistics.IWindowSizeObserver local_by = new global::DeepL.Views.Statistics.WindowSizeObserver((global::DeepL.Utilities.Events.IEventObserver)GetContainerInstanceEventAggregator_61_0());
            // Pushing onto the caller-supplied stack ties the new WindowSizeObserver's disposal to
            // the resolution that enumerates this sequence, not to the container as a whole.
            concurrentStack_567_0.Push(local_by);
            // ResolutionOwner receives both observers; the window observer passed is the same
            // instance that was just pushed, so it is disposed once through that stack entry.
            global::DeepL.ViewModels.Statistics.IResolutionOwner local_do = new global::DeepL.Views.Statistics.ResolutionOwner((global::DeepL.Views.Statistics.IScreenSizeObserver)local_vh, (global::DeepL.Views.Statistics.IWindowSizeObserver)local_by);
            // ResolutionOwner is also tracked on the caller's stack. Because a stack is last-in
            // first-out, it is popped before the WindowSizeObserver it depends on.
            concurrentStack_567_0.Push(local_do);
            global::DeepL.Models.Statistics.IStatisticEnricher local_if = new global::DeepL.ViewModels.Statistics.ResolutionStatisticEnricher((global::DeepL.ViewModels.Statistics.IResolutionOwner)local_do);
            yield return local_if;
            global::DeepL.Models.Statistics.IStatisticEnricher local_in = new global::DeepL.ViewModels.Statistics.OsPreferencesEnricher();
            yield return local_in;
            global::DeepL.Models.Statistics.IStatisticEnricher local_is = new global::DeepL.Models.Statistics.Enricher.SessionEnricher((global::DeepL.Models.Session.ISessionManager)GetContainerInstanceSessionManager_111_0());
            yield return local_is;
            global::DeepL.Models.Configuration.AppConfigurationRegistry local_vi = GetContainerInstanceAppConfigurationRegistry_30_0();
            global::DeepL.Models.Configuration.AppConfiguration local_on = GetContainerInstanceAppConfiguration_29_0();
            // Registry and configuration are fetched into locals first and then cast to their
            // interfaces for the constructor; no disposal tracking is added for either.
            global::DeepL.Models.Statistics.IStatisticEnricher local_or = new global::DeepL.Models.Statistics.Enricher.AppConfigurationStatisticsEnricher((global::DeepL.Models.Configuration.IAppConfigurationRegistry)local_vi, (global::DeepL.Models.Configuration.IAppConfiguration)local_on);
            yield return local_or;
            global::DeepL.ViewModels.App.AppSpecificPaths local_vj = GetContainerInstanceAppSpecificPaths_87_0();
            global::DeepL.Views.Installer.Installer local_ut = GetContainerInstanceInstaller_80_0();
            global::DeepL.Models.App.InstallationSourceManager local_uu = GetContainerInstanceInstallationSourceManager_27_0();
            // The single Installer instance local_ut is passed twice, once as IAutoRunRepository
            // and once as IInstallationModeProvider, so both roles are served by the same object.
            global::DeepL.Models.Statistics.IStatisticEnricher local_uv = new global::DeepL.ViewModels.Installer.InstallerEnricher((global::DeepL.Models.App.IAppSpecificPaths)local_vj, (global::DeepL.ViewModels.Installer.IAutoRunRepository)local_ut, (global::DeepL.ViewModels.Installer.IInstallationModeProvider)local_ut, (global::DeepL.Models.App.IInstallationSourceManager)local_uu);
            yield return local_uv;
            // The theming view model is not built here. UiThemeEnricher receives a Lazy whose
            // factory runs a full guarded resolution the first time Value is read, possibly long
            // after this enumeration has finished.
            global::DeepL.Models.Statistics.IStatisticEnricher local_uw = new global::DeepL.ViewModels.Theming.UiThemeEnricher(new global::System.Lazy<global::DeepL.ViewModels.Theming.IUiThemingViewModel>(() =>
                {
                    List<object> private_local_vl = new List<object>();
                    ConcurrentStack<object> private_local_vm = new ConcurrentStack<object>();
                    // Fails fast with ObjectDisposedException if the container was already
                    // disposed when the lazy value is first requested, before any counter or
                    // object is touched.
                    if (this.Disposed_1_2)
                    {
                        throw new global::System.ObjectDisposedException("global::DeepL.DI.Container", "[DIE] This scope \"global::DeepL.DI.Container\" is already disposed, so it can't create a \"global::DeepL.ViewModels.Theming.IUiThemingViewModel\" instance anymore.");
                    }
                    try
                    {
                        // The resolution counter is raised before creation so a concurrent dispose
                        // can see that a resolution is in flight. The finally block lowers it
                        // again on every path.
                        global::System.Threading.Interlocked.Increment(ref resolutionCounter_1_21);
                        // Creation writes its disposables into the fresh private stack and its
                        // transient scopes into the fresh private list, keeping them apart from
                        // container state until the creation has succeeded.
                        global::DeepL.ViewModels.Theming.IUiThemingViewModel private_local_vn = CreateIUiThemingViewModel_692_2(private_local_vm, private_local_vl);
                        // Checked a second time because the container may have been disposed while
                        // creation ran. Such a dispose would not see the private stack, so
                        // throwing here sends the objects to the catch block for cleanup instead.
                        if (this.Disposed_1_2)
                        {
                            throw new global::System.ObjectDisposedException("global::DeepL.DI.Container", "[DIE] This scope \"global::DeepL.DI.Container\" is already disposed, so it can't create a \"global::DeepL.ViewModels.Theming.IUiThemingViewModel\" instance anymore.");
                        }
                        // Only after success is the private stack handed to the container's
                        // disposal stack of stacks, so the view model's disposables are released
                        // when the container is disposed.
                        _disposal_1_5.Push(private_local_vm);
                        // Adding to the transient-scope list takes the same lock as the
                        // TransientScopes_0_12 getter, so a snapshot never sees a partly completed
                        // AddRange.
                        transientScopeDisposalLock_1_24.Wait();
                        try
                        {
                            transientScopeDisposal_1_23.AddRange(private_local_vl);
                        }
                        finally
                        {
                            transientScopeDisposalLock_1_24.Release();
                        }
                        return private_local_vn;
                    }
                    catch (global::System.Exception private_local_vp)
                    {
                        // On any failure, including the second disposed check,
                        // DisposeExceptionHandlingSyncOnly_0_19 receives the private stack and
                        // list so the partly created objects can be disposed. The exception it
                        // returns is then thrown to the caller of Lazy.Value.
                        throw global::MrMeeseeks.DIE.DisposeUtility_0_0.DisposeExceptionHandlingSyncOnly_0_19(this, private_local_vp, private_local_vm, private_local_vl);
                    }
                    finally
                    {
                        // The decrement runs on success and failure alike, so a failed creation
                        // never leaves the counter raised.
                        global::System.Threading.Interlocked.Decrement(ref resolutionCounter_1_21);
                        // Runs after the decrement, so the counter passed to
                        // ReleaseDisposeAsync_0_21 already excludes this resolution; it is passed
                        // by ref together with the disposed flag and releaseDisposeAsync_1_22.
                        global::MrMeeseeks.DIE.DisposeUtility_0_0.ReleaseDisposeAsync_0_21(ref _disposed_1_0, ref resolutionCounter_1_21, releaseDisposeAsync_1_22);
                    }
                }
            ));
            yield return local_uw;
            global::DeepL.Persistence.Option.OptionsRepository local_vk = GetContainerInstanceOptionsRepository_107_0();
            global::DeepL.Persistence.TranslationHistory.TranslationHistoryConsent local_ux = GetContainerInstanceTranslationHistoryConsent_131_0();
            // One CurrentUser instance is fetched once and shared by SettingsEnricher below and by
            // UserEnricher at the end, so both enrichers read the same user object.
            global::DeepL.Models.Oidc.CurrentUser functionCallResult_44_27 = GetContainerInstanceCurrentUser_44_0();
            global::DeepL.Persistence.Option.ShortcutStatusChanger local_uy = GetContainerInstanceShortcutStatusChanger_128_0();
            // The options repository is passed as a generic IRepository of Options, so
            // SettingsEnricher depends only on that repository interface and not on the concrete
            // OptionsRepository.
            global::DeepL.Models.Statistics.IStatisticEnricher local_uz = new global::DeepL.Persistence.Option.SettingsEnricher((global::DeepL.Persistence.IRepository<global::DeepL.Persistence.Option.Entities.Options>)local_vk, (global::DeepL.Models.TranslationHistory.ITranslationHistoryConsent)local_ux, (global::DeepL.Models.Oidc.Api.ICurrentUser)functionCallResult_44_27, (global::DeepL.Models.OptionsHandling.IShortcutStatusChanger)local_uy);
            yield return local_uz;
            global::DeepL.Models.Statistics.IStatisticEnricher local_va = new global::DeepL.Rpc.ABExperimentation.AbExperimentationEnricher((global::DeepL.Models.ABExperimentation.IAbManageExperiments)GetContainerInstanceAbManageExperiments_163_0());
            yield return local_va;
            global::DeepL.Models.Browser.Extensions.BrowserExtensionStatisticEnricher local_vb = GetContainerInstanceBrowserExtensionStatisticEnricher_619_0();
            yield return local_vb;
            global::DeepL.Views.Localization.CurrentCultureInfo local_vc = GetContainerInstanceCurrentCultureInfo_39_0();
            // CurrentCultureInfo is set through an object initializer, not the constructor, so it
            // is assigned only after the parameterless constructor has run.
            global::DeepL.Models.Statistics.IStatisticEnricher local_vd = new global::DeepL.Models.Statistics.Enricher.CultureStatisticEnricher()
            {
                CurrentCultureInfo = (global::DeepL.Utilities.Culture.ICurrentCultureInfo)local_vc
            }
            ;
            yield return local_vd;
            global::DeepL.Models.Statistics.IStatisticEnricher local_ve = new global::DeepL.Models.Statistics.Enricher.AdminEnricher((global::DeepL.Utilities.Shell.ICurrentAdminStatus)GetContainerInstanceCurrentAdminStatus_161_0());
            yield return local_ve;
            global::DeepL.Models.Oidc.CurrentUserFeatures local_vf = GetContainerInstanceCurrentUserFeatures_64_0();
            // Reuses functionCallResult_44_27 from earlier in the iterator; it is still available
            // here because iterator locals survive across yield returns.
            global::DeepL.Models.Statistics.IStatisticEnricher local_vg = new global::DeepL.Models.Statistics.Enricher.UserEnricher((global::DeepL.Models.Oidc.Api.ICurrentUser)functionCallResult_44_27, (global::DeepL.Models.Oidc.Api.ICurrentUserFeatures)local_vf);
            yield return local_vg;
            yield break;
        }
        /// <summary>
        /// Yields three browser debug menus, each obtained from a GetContainerInstance method
        /// rather than constructed here. None is pushed onto concurrentStack_760_0, so this
        /// sequence adds no disposal tracking.
        /// </summary>
        private System.Collections.Generic.IEnumerable<global::DeepL.ViewModels.Browser.IDeepLBrowserDebugMenu> CreateMultiIEnumerable_760_2(System.Collections.Concurrent.ConcurrentStack<object> concurrentStack_760_0, System.Collections.Generic.List<object> list_760_1)
        {
            global::DeepL.Views.Translator.Browser.TextTranslatorDeepLBrowser local_as = GetContainerInstanceTextTranslatorDeepLBrowser_493_0();
            yield return local_as;
            global::DeepL.Views.Write.Browser.WriteDeepLBrowser local_by = GetContainerInstanceWriteDeepLBrowser_495_0();
            yield return local_by;
            global::DeepL.Views.DocTrans.Browser.DocTransDeepLBrowser local_do = GetContainerInstanceDocTransDeepLBrowser_498_0();
            yield return local_do;
            yield break;
        }
        /// <summary>
        /// Yields three open-folder actions. The file system, logger and app paths are fetched once
        /// at the start and shared by all three actions, while each action gets its own
        /// ProcessHelper.
        /// </summary>
        private System.Collections.Generic.IEnumerable<global::DeepL.ViewModels.HiddenMenu.General.IOpenFolderAction> CreateMultiIEnumerable_795_2(System.Collections.Concurrent.ConcurrentStack<object> concurrentStack_795_0, System.Collections.Generic.List<object> list_795_1)
        {
            global::DeepL.Utilities.FileSystem.FileSystem functionCallResult_106_39 = GetContainerInstanceFileSystem_106_0();
            global::DeepL.Utilities.Logging.Logger functionCallResult_34_159 = GetContainerInstanceLogger_34_0();
            // This first ProcessHelper is built into a local; the next two actions build their
            // ProcessHelper inline with the same file system and logger, so the three helpers are
            // distinct objects with shared dependencies.
            global::DeepL.Utilities.Process.ProcessHelper local_if = new global::DeepL.Utilities.Process.ProcessHelper((global::DeepL.Utilities.FileSystem.IFileSystem)functionCallResult_106_39, (global::DeepL.Utilities.Logging.ILogger)functionCallResult_34_159);
            global::DeepL.ViewModels.App.AppSpecificPaths functionCallResult_87_44 = GetContainerInstanceAppSpecificPaths_87_0();
            global::DeepL.ViewModels.HiddenMenu.General.IOpenFolderAction local_as = new global::DeepL.ViewModels.HiddenMenu.General.OpenExecutableFolderAction((global::DeepL.Utilities.Process.IProcessHelper)local_if, (global::DeepL.Models.App.IAppSpecificPaths)functionCallResult_87_44);
            yield return local_as;
            // As with the first action, the helper is created with new, so each enumeration of
            // this sequence creates three new ProcessHelper objects in all.
            global::DeepL.ViewModels.HiddenMenu.General.IOpenFolderAction local_by = new global::DeepL.ViewModels.HiddenMenu.General.OpenHiddenFolderAction((global::DeepL.Utilities.Process.IProcessHelper)new global::DeepL.Utilities.Process.ProcessHelper((global::DeepL.Utilities.FileSystem.IFileSystem)functionCallResult_106_39, (global::DeepL.Utilities.Logging.ILogger)functionCallResult_34_159), (global::DeepL.Models.App.IAppSpecificPaths)functionCallResult_87_44);
            yield return local_by;
            global::DeepL.ViewModels.HiddenMenu.General.IOpenFolderAction local_do = new global::DeepL.ViewModels.HiddenMenu.General.OpenAppDataFolderAction((global::DeepL.Utilities.Process.IProcessHelper)new global::DeepL.Utilities.Process.ProcessHelper((global::DeepL.Utilities.FileSystem.IFileSystem)functionCallResult_106_39, (global::DeepL.Utilities.Logging.ILogger)functionCallResult_34_159), (global::DeepL.Models.App.IAppSpecificPaths)functionCallResult_87_44);
            yield return local_do;
            yield break;
        }
        /// <summary>
        /// Yields ten dialog actions, each wrapping a display service fetched from a
        /// GetContainerInstance method. Nothing is pushed onto concurrentStack_796_0, so none of
        /// these actions is tracked for disposal through the caller's stack.
        /// </summary>
        private System.Collections.Generic.IEnumerable<global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction> CreateMultiIEnumerable_796_2(System.Collections.Concurrent.ConcurrentStack<object> concurrentStack_796_0, System.Collections.Generic.List<object> list_796_1)
        {
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_as = new global::DeepL.ViewModels.HiddenMenu.General.SpeechNotAvailableDialogAction((global::DeepL.ViewModels.Speech.Display.IDisplaySpeechNotAvailableView)GetContainerInstanceDisplaySpeechNotAvailableView_511_0());
            yield return local_as;
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_by = new global::DeepL.ViewModels.HiddenMenu.General.ShowOnboardingWizardDialogAction((global::DeepL.ViewModels.OnboardingWizard.Display.IDisplayOnboardingWizard)GetContainerInstanceDisplayOnboardingWizard_55_0());
            yield return local_by;
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_do = new global::DeepL.ViewModels.HiddenMenu.General.SpeechRestartAsAdminDialogAction((global::DeepL.ViewModels.Speech.Display.IDisplaySpeechRestartAsAdminView)GetContainerInstanceDisplaySpeechRestartAsAdminView_512_0());
            yield return local_do;
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_if = new global::DeepL.ViewModels.HiddenMenu.General.SpeechInstallViewDialogAction((global::DeepL.ViewModels.Speech.Display.IDisplaySpeechInstallView)GetContainerInstanceDisplaySpeechInstallView_513_0());
            yield return local_if;
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_in = new global::DeepL.ViewModels.HiddenMenu.General.ShowTranslationHistoryOptInDialogAction((global::DeepL.ViewModels.TranslationHistory.Display.IDisplayTranslationHistoryOptInDialog)GetContainerInstanceDisplayTranslationHistoryOptInDialog_827_0());
            yield return local_in;
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_is = new global::DeepL.ViewModels.HiddenMenu.General.ShowInactiveSubscriptionDialogAction((global::DeepL.ViewModels.Oidc.Display.IDisplayInactiveSubscriptionView)GetContainerInstanceDisplayInactiveSubscriptionView_391_0());
            yield return local_is;
            global::DeepL.Views.FeatureIntroduction.Assistant.DisplayAssistantFeatureIntroduction local_on = GetContainerInstanceDisplayAssistantFeatureIntroduction_212_0();
            // This action gets its display service through a property initializer, not a
            // constructor argument, so the property is set only after construction.
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_or = new global::DeepL.ViewModels.HiddenMenu.General.ShowFeatureIntroductionDialogAction()
            {
                DisplayAssistantFeatureIntroduction = (global::DeepL.ViewModels.FeatureIntroduction.Display.IDisplayAssistantFeatureIntroduction)local_on
            }
            ;
            yield return local_or;
            // The remaining actions go back to constructor injection; like the earlier ones, each
            // is built with new when enumeration reaches it, so a partial enumeration builds only
            // the actions it passes.
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_ut = new global::DeepL.ViewModels.HiddenMenu.General.ShowUserMigrationViewDialogAction((global::DeepL.ViewModels.Oidc.Display.IDisplayUserMigrationView)GetContainerInstanceDisplayUserMigrationView_402_0());
            yield return local_ut;
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_uu = new global::DeepL.ViewModels.HiddenMenu.General.ShowB2BBlockUsageDialogAction((global::DeepL.ViewModels.B2B.BlockUsage.IDisplayBlockUsageView)GetContainerInstanceDisplayBlockUsageView_50_0());
            yield return local_uu;
            global::DeepL.ViewModels.HiddenMenu.General.IShowDialogAction local_uv = new global::DeepL.ViewModels.HiddenMenu.General.ShowImageTranslationFailedViewDialogAction((global::DeepL.ViewModels.ImageTranslation.Display.IDisplayImageTranslationFailedView)GetContainerInstanceDisplayImageTranslationFailedView_697_0());
            yield return local_uv;
            yield break;
        }
    }
}
