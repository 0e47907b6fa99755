/*
 * Shows a survey balloon when translated target text appears, as long as dna2754.ShowBubble is
 * true and the balloon has not yet been shown, and publishes shown, clicked and closed statistics.
 * The constructor's pipeline filters and throttles target text, then on the main scheduler makes
 * the balloon visible, publishes a shown statistic and stores that the balloon has been shown, so
 * later text no longer passes the filter. The show command opens the survey URL when one is set,
 * hides the balloon without a closed statistic and publishes a clicked one instead.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Experiments;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Translator.Browser
{
	internal class WebSurveyBaloonViewModel : ViewModelBase, IWebSurveyBaloonViewModel, IContainerInstance
	{
		private readonly IEventPublisher eventPublisher;
		private readonly IDisplayExternalSites displayExternalSites;
		private readonly IDna2754 dna2754;

		private bool isSurveyBaloonVisible;

		public bool IsSurveyBaloonVisible
		{
			get => isSurveyBaloonVisible;
			set => SetAndRaisePropertyChanged(ref isSurveyBaloonVisible, value);
		}

		public ICommand CloseSurveyBaloonCommand { get; }

		public ICommand ShowSurveyCommand { get; }

		public WebSurveyBaloonViewModel
		(
			IEventPublisher eventPublisher,
			IDisplayExternalSites displayExternalSites,
			ITranslatorBridge translatorBridge,
			IDialogConfigurationHandling dialogConfigurationHandling,
			IHaveBackgroundScheduler haveBackgroundScheduler,
			IHaveMainScheduler haveMainScheduler,
			CompositeDisposable compositeDisposable,
			IDna2754 dna2754
		)
		{
			this.eventPublisher = eventPublisher;
			this.displayExternalSites = displayExternalSites;
			this.dna2754 = dna2754;

			CloseSurveyBaloonCommand = new SimpleCommand(() => CloseSurveyBaloon(true));

			ShowSurveyCommand = new SimpleCommand(() =>
			{
				ShowSurvey();
				CloseSurveyBaloon(false);
				eventPublisher.Publish(new SurveyStatistic(SurveyStatistic.SurveyStatisticType.Clicked));
			});

			// The filters are checked for each change before the wait, and Throttle passes text on
			// only after one second with no newer text, so steady typing shows the balloon once it
			// settles.
			translatorBridge.ObserveTargetTextChanges.Where(txt => !string.IsNullOrEmpty(txt))
				.Where(_ => dna2754.ShowBubble)
				.Where(_ => !dialogConfigurationHandling.HasSurveyBaloonBeenShown)
				.Throttle(TimeSpan.FromSeconds(1), haveBackgroundScheduler.BackgroundScheduler)
				.ObserveOn(haveMainScheduler.MainScheduler)
				.Subscribe(_ =>
				{
					ShowSurveyBaloon();
					eventPublisher.Publish(new SurveyStatistic(SurveyStatistic.SurveyStatisticType.Shown));
					dialogConfigurationHandling.HasSurveyBaloonBeenShown = true;
				})
				.DisposeLaterBy(compositeDisposable);
		}

		private void ShowSurveyBaloon()
		{
			IsSurveyBaloonVisible = true;
		}

		/// <summary>
		/// Hiding happens either way; sendStatistic only decides whether a closed statistic is
		/// published.
		/// </summary>
		public void CloseSurveyBaloon(bool sendStatistic)
		{
			IsSurveyBaloonVisible = false;
			if (sendStatistic)
			{
				eventPublisher.Publish(new SurveyStatistic(SurveyStatistic.SurveyStatisticType.Closed));
			}
		}

		private void ShowSurvey()
		{
			if(dna2754.SurveyUrl != null)
			{
				displayExternalSites.ShowExternalSite(dna2754.SurveyUrl, false);
			}
		}
	}
}
