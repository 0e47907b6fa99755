using System;
using DeepL.Utilities.Extensions;

namespace DeepL.Views.Translator.Browser;

/// <summary>
/// Used to add handler for focus management in CefSharp for the Text Translator
/// </summary>
public sealed class TextTranslatorFocusHandler : CefSharp.WinForms.Internals.DefaultFocusHandler, System.IDisposable,
	DeepL.Utilities.DI.IContainerInstance {
	/// <summary>
	/// Initializes the focus handler, this contains custom code needed to make keyboard navigation work on
	/// CefSharp inside of TabControl and WindowHost
	/// </summary>
	/// <param name="mainWindow">The main window where the child control is hosted</param>
	/// <param name="host">The windows forms host that the CefSharp control is hosted in</param>
	/// <param name="haveMainScheduler">The main scheduler extensions</param>
	public TextTranslatorFocusHandler(System.Windows.Window mainWindow,
		System.Windows.Forms.Integration.WindowsFormsHost host,
		DeepL.Utilities.Scheduling.IHaveMainScheduler haveMainScheduler) {

		this.host = host;
		this.haveMainScheduler = haveMainScheduler;
		// Seeded from the window's current state because Activated may already have fired before
		// this handler exists.
		this.isMainWindowActive = mainWindow.IsActive;

		System.Reactive.Linq.Observable.FromEventPattern<System.EventArgs>(mainWindow, "Activated")
			.Subscribe((_) => {
				isMainWindowActive = true;
			})
			.DisposeLaterBy(this.compositeDisposable);
		System.Reactive.Linq.Observable.FromEventPattern<System.EventArgs>(mainWindow, "Deactivated")
			.Subscribe((_) => {
				isMainWindowActive = false;
			})
			.DisposeLaterBy(this.compositeDisposable);
	}

	/// <inheritdoc />
	public override bool OnSetFocus(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser,
		CefSharp.CefFocusSource source) {

		// While the main window is active the focus request is allowed; otherwise the default handling decides
		if (!this.isMainWindowActive)
			return base.OnSetFocus(chromiumWebBrowser, browser, source);
		// Returning false lets the browser accept focus; the base handler is consulted only while
		// the window is inactive.
		return false;
	}

	/// <inheritdoc />
	public override void OnTakeFocus(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, bool next) {
		// CefSharp raises this callback off the UI thread, and MoveFocus on the WPF host must run
		// on the main scheduler.
		this.haveMainScheduler.MainScheduler.Schedule(() => {
			// The next flag maps Tab to Next and Shift+Tab to Previous, so focus continues past
			// the browser in WPF tab order.
			host.MoveFocus(
				new(focusNavigationDirection: next 
					? System.Windows.Input.FocusNavigationDirection.Next
					: System.Windows.Input.FocusNavigationDirection.Previous));
		});
	}

	/// <inheritdoc />
	public void Dispose() {
		// Ends both activation subscriptions so the window no longer holds this handler through
		// its event handlers.
		this.compositeDisposable.Dispose();
	}
	private readonly System.Reactive.Disposables.CompositeDisposable compositeDisposable = new();
	private readonly System.Windows.Forms.Integration.WindowsFormsHost host;
	private readonly DeepL.Utilities.Scheduling.IHaveMainScheduler haveMainScheduler;
	private bool isMainWindowActive;
}
