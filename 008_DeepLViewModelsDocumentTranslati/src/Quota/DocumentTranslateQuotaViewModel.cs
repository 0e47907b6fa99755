/*
 * Tracks the document translation quota for the current user and exposes derived values such as
 * HasDocumentQuota and RemainingDocumentQuota. Three triggers are merged: completed translations,
 * incoming DocumentTranslateFile events and user changes. The merged stream is throttled on the
 * background scheduler, each surviving signal loads quotas from the document scheduler, and the
 * result is applied on the main scheduler. The used and limit setters re-raise the dependent
 * flags, and the billing-period text refreshes when the dates or the UI texts change. All
 * subscriptions are disposed together.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Messages;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Messages;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.Quota;

internal sealed class DocumentTranslateQuotaViewModel : ViewModelBase, IDocumentTranslateQuotaViewModel, IContainerInstance
{
	/// <summary>
	/// Throttle window: a burst of triggers produces a single quota load after one second of quiet.
	/// </summary>
	private static readonly TimeSpan quotaDelay = TimeSpan.FromSeconds(1);
	/// <summary>
	/// Each quota request is cancelled after ten seconds.
	/// </summary>
	private static readonly TimeSpan quotaTimeout = TimeSpan.FromSeconds(10);
	private readonly CompositeDisposable compositeDisposable = new();
	private readonly IDocumentScheduler documentScheduler;
	private readonly ICurrentTextsViewModel currentTextsViewModel;
	private readonly ILogger logger;
	private readonly ICurrentUser currentUser;

	private bool isProAccount;
	private long documentQuotaUsed;
	private long documentQuotaLimit;
	private long teamDocumentQuotaUsed;
	private long teamDocumentQuotaLimit;
	private bool isTeam;
	private bool isQuotaCheckFailed;
	private DateTimeOffset billingPeriodBegin;
	private DateTimeOffset billingPeriodEnd;


	public long DocumentQuotaUsed
	{
		get => documentQuotaUsed;
		set
		{
			if (SetAndRaisePropertyChanged(ref documentQuotaUsed, value))
			{
				RaisePropertyChanged(nameof(IsDocumentQuotaReached));
				RaisePropertyChanged(nameof(HasDocumentQuota));
				RaisePropertyChanged(nameof(ShowQuotas));
			}
		}
	}

	public long DocumentQuotaLimit
	{
		get => documentQuotaLimit;
		set
		{
			if (SetAndRaisePropertyChanged(ref documentQuotaLimit, value))
			{
				RaisePropertyChanged(nameof(IsDocumentQuotaReached));
				RaisePropertyChanged(nameof(HasDocumentQuota));
				RaisePropertyChanged(nameof(ShowQuotas));
			}
		}
	}

	/// <summary>
	/// Example: a limit of 20 with 18 used gives 2. PendingFilesViewModel then subtracts the files
	/// already queued from this value.
	/// </summary>
	public long RemainingDocumentQuota => DocumentQuotaLimit - documentQuotaUsed;

	public long TeamDocumentQuotaUsed
	{
		get => teamDocumentQuotaUsed;
		set => SetAndRaisePropertyChanged(ref teamDocumentQuotaUsed, value);
	}

	public long TeamDocumentQuotaLimit
	{
		get => teamDocumentQuotaLimit;
		set => SetAndRaisePropertyChanged(ref teamDocumentQuotaLimit, value);
	}

	public bool IsTeam
	{
		get => isTeam;
		private set => SetAndRaisePropertyChanged(ref isTeam, value);
	}

	public string BillingPeriodRangeText => string.Format(
		currentTextsViewModel.CurrentTexts.doctrans_billing_current,
		BillingPeriodBegin.Date.ToShortDateString(),
		BillingPeriodEnd.Date.ToShortDateString());

	public DateTimeOffset BillingPeriodBegin
	{
		get => billingPeriodBegin;
		private set
		{
			if (SetAndRaisePropertyChanged(ref billingPeriodBegin, value))
			{
				RaisePropertyChanged(nameof(BillingPeriodRangeText));
			}
		}
	}

	public DateTimeOffset BillingPeriodEnd
	{
		get => billingPeriodEnd;
		private set
		{
			if (SetAndRaisePropertyChanged(ref billingPeriodEnd, value))
			{
				RaisePropertyChanged(nameof(BillingPeriodRangeText));
			}
		}
	}

	/// <summary>
	/// Reaching the quota requires a limit of at least one, so a zero limit never counts as
	/// reached, even when the used count is positive.
	/// </summary>
	public bool IsDocumentQuotaReached => HasDocumentQuota && DocumentQuotaUsed >= DocumentQuotaLimit;
	public bool HasDocumentQuota => DocumentQuotaLimit >= 1;
	/// <summary>
	/// ShowQuotas reads isQuotaCheckFailed, which raises no notification of its own. The value is
	/// refreshed when the used, limit or pro-account setters raise ShowQuotas.
	/// </summary>
	public bool ShowQuotas => !isQuotaCheckFailed && HasDocumentQuota && IsProAccount;

	public bool IsProAccount
	{
		get => isProAccount;
		private set
		{
			if (SetAndRaisePropertyChanged(ref isProAccount, value))
			{
				RaisePropertyChanged(nameof(ShowQuotas));
			}
		}
	}

	public DocumentTranslateQuotaViewModel(
		IDocumentScheduler documentScheduler,
		ICurrentUser currentUser,
		IEventAggregator events,
		ICurrentTextsViewModel currentTextsViewModel,
		ILogger logger,
		IHaveBackgroundScheduler haveBackgroundScheduler,
		IHaveMainScheduler haveMainScheduler,
		IDateTimeOffsetSource dateTimeOffsetSource)
	{
		this.documentScheduler = documentScheduler;
		this.currentTextsViewModel = currentTextsViewModel;
		this.logger = logger;
		this.currentUser = currentUser;

		this.currentUser.ObserveUserChanges
			.ObserveOn(haveMainScheduler.MainScheduler)
			.Subscribe(change => IsProAccount = change.IsProAccount)
			.DisposeLaterBy(compositeDisposable);

		// Both dates start at the current time so BillingPeriodRangeText can be formatted before
		// the first load finishes.
		billingPeriodBegin = billingPeriodEnd = dateTimeOffsetSource.Now;

		Observable.Merge(
				events.Observe<DocumentTranslationCompleted>().SelectUnit(),
				events.Observe<DocumentTranslateFile>().SelectUnit(),
				this.currentUser.ObserveUserChanges.SelectUnit())
			.Throttle(quotaDelay, haveBackgroundScheduler.BackgroundScheduler)
			.SelectMany(_ => LoadQuotasAsync())
			.ObserveOn(haveMainScheduler.MainScheduler)
			.Subscribe(quotas =>
			{
				DocumentQuotaUsed = quotas.DocumentQuota;
				// The limit is first taken from the quotas and then overwritten below.
				DocumentQuotaLimit = quotas.DocumentQuotaLimit;
				TeamDocumentQuotaUsed = quotas.TeamDocumentQuota;
				TeamDocumentQuotaLimit = quotas.TeamDocumentQuotaLimit;
				// Pro account users get the smaller of the personal and team limits; for example,
				// 100 and 20 gives 20. Everyone else gets 0, which turns HasDocumentQuota and
				// ShowQuotas off.
				if (this.currentUser.User.IsProAccount && this.currentUser.User.UsingAnAccount)
				{
					IsTeam = this.currentUser.User.TeamStatus is TeamStatus.TeamAdmin or TeamStatus.TeamMember;
					DocumentQuotaLimit = Math.Min(quotas.DocumentQuotaLimit, quotas.TeamDocumentQuotaLimit);
				}
				else
				{
					IsTeam = false;
					DocumentQuotaLimit = 0;
				}
				BillingPeriodBegin = quotas.Interval.Begin;
				BillingPeriodEnd = quotas.Interval.End;
			})
			.DisposeLaterBy(compositeDisposable);
			
		currentTextsViewModel.ObserveProperty(nameof(currentTextsViewModel.CurrentTexts))
			.Subscribe(_ => RaisePropertyChanged(nameof(BillingPeriodRangeText)))
			.DisposeLaterBy(compositeDisposable);
	}

	private async Task<Models.DocumentTranslation.Quotas> LoadQuotasAsync()
	{
		// Reset on every load so that a later successful request clears an earlier failure.
		isQuotaCheckFailed = false;
		if (currentUser.User.IsAnonymous || currentUser.User.IsFreeAccount)
		{
			// Anonymous and free users get empty quotas, and no request is made.
			return Models.DocumentTranslation.Quotas.Empty;
		}

		var timeoutInMs = Convert.ToInt32(quotaTimeout.TotalMilliseconds);
		try
		{
			using var cancel = new CancellationTokenSource(timeoutInMs);
			return await documentScheduler.GetQuotasAsync(cancel.Token);
		}
		catch (Exception exception)
		{
			logger.Warning("Exception during retrieving quotas: {Exception}", exception);
			isQuotaCheckFailed = true;
			return Models.DocumentTranslation.Quotas.Empty;
		}
	}

	public void Dispose() => compositeDisposable.Dispose();
}
