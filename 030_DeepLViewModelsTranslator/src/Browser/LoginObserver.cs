/*
 * Sets the session cookie again whenever the login facade reports a user change, switching to the
 * main scheduler first; all the wiring happens in the constructor, so creating the object is
 * enough.
 */
using System;
using DeepL.Models.Account;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using System.Reactive.Linq;
using System.Reactive.Disposables;

namespace DeepL.ViewModels.Translator.Browser
{
	public class LoginObserver
	{
		public LoginObserver
		(
			ILoginFacade loginFacade,
			IHaveMainScheduler haveMainScheduler,
			ISetSessionCookie setSessionCookie
		)
		{
			loginFacade.ObserveUserChanges.ObserveOn(haveMainScheduler.MainScheduler).Subscribe(u => setSessionCookie.SetSessionCookie());
		}
	}
}
