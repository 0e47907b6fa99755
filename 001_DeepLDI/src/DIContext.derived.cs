/*
 * Lists the program's own assemblies as a lazily produced sequence, one per line, by asking the
 * runtime for the Assembly that holds a marker type named on each line. The single static property
 * is an iterator, so nothing is resolved until a caller enumerates it, and each new enumeration
 * starts again from the first entry. Entries come out in the written order, grouped as Utilities,
 * Models, Persistence, Rpc, ViewModels and Views, with the root Views assembly last.
 */
using System.Collections.Generic;
using System.Reflection;

// ReSharper disable CheckNamespace

namespace DeepL.DI
{
	/// <summary>
	/// Static holder with no state; the property below is its only member, so callers never create
	/// or initialise anything before reading it.
	/// </summary>
	internal static class DIContext
	{
		/// <summary>
		/// Returns a new enumerator on every read, and the caller decides how far to walk it. No
		/// duplicate filtering happens here: if two marker types sat in one assembly, that assembly
		/// would be produced twice, and a consumer wanting a set has to remove repeats itself.
		/// </summary>
		internal static IEnumerable<Assembly> RegisteredAssemblies
		{
			// Each yield return below pauses the iterator, and the next MoveNext resumes at the
			// following line; a caller that stops after, say, three entries never evaluates the
			// remaining lines.
			get
			{
				// typeof never gives null, so the null-conditional operator does not short-circuit
				// and each line yields the Assembly of its type. Because every type is named at
				// compile time, this project needs a reference to each listed assembly or it does
				// not build.
				yield return typeof(global::DeepL.Utilities.AssemblyInfo)?.Assembly;
				// Utilities sub-assemblies follow their root marker, matching the Models,
				// Persistence and Rpc groups.
				yield return typeof(global::DeepL.Utilities.Logging.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Utilities.Sentry.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Utilities.Native.AssemblyInfo)?.Assembly;
				// Models assemblies start here; the bare namespace marker comes first, before the
				// feature-specific ones.
				yield return typeof(global::DeepL.Models.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.ABExperimentation.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Account.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Account.User.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Cryptography.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.DocumentTranslation.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Feedback.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Glossary.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Localization.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Messages.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.OptionsHandling.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Quicky.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Routing.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.SavedTranslations.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Session.AssemblyInfo)?.Assembly;
				// Statistics.Enricher is listed before Statistics itself; within a group the order
				// is as written, not alphabetical.
				yield return typeof(global::DeepL.Models.Statistics.Enricher.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Statistics.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.Translator.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Models.TextTranslation.AssemblyInfo)?.Assembly;
				// Persistence assemblies, again with the bare namespace marker leading its group.
				yield return typeof(global::DeepL.Persistence.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Persistence.ABExperimentation.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Persistence.DeveloperOptions.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Persistence.Documents.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Persistence.Option.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Persistence.Translations.AssemblyInfo)?.Assembly;
				// Rpc assemblies follow the same pattern, root marker first and then one per
				// feature.
				yield return typeof(global::DeepL.Rpc.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Rpc.ABExperimentation.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Rpc.Account.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Rpc.Feedback.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Rpc.Glossary.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Rpc.DocumentTranslation.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Rpc.Statistics.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Rpc.TextTranslation.AssemblyInfo)?.Assembly;
				// ViewModels is the largest group; several features appear twice, once for the
				// feature and once for its Display sub-namespace, each with a separate marker
				// type.
				yield return typeof(global::DeepL.ViewModels.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.About.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Account.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Account.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Clipboard.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Dialogs.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Dialogs.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.DocumentTranslation.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Feedback.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Feedback.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Experiments.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Helper.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.HiddenMenu.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.HiddenMenu.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Installer.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Localization.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.MainWindow.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.MainWindow.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Messages.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Notifications.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Ocr.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Ocr.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Onboarding.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Onboarding.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.OptionsHandling.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Quicky.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Registry.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Routing.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.SavedTranslations.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.SavedTranslations.Display.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Settings.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Statistics.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.Translator.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.TrayIcon.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.UserSettings.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.WhatsNew.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.ViewModels.WhatsNew.Display.AssemblyInfo)?.Assembly;
				// Views feature assemblies are listed before the root Views marker, unlike the
				// other groups, where the root comes first.
				yield return typeof(global::DeepL.Views.About.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Account.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Clipboard.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Close.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Dialogs.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.DocumentTranslation.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Feedback.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Helper.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.HiddenMenu.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Installer.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Localization.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.MainWindow.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.MainWindow.Overlay.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Notifications.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Ocr.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Onboarding.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Quicky.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Registry.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Resources.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.SavedTranslations.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Statistics.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Ui.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.Translator.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.TrayIcon.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.UserSettings.AssemblyInfo)?.Assembly;
				yield return typeof(global::DeepL.Views.WhatsNew.AssemblyInfo)?.Assembly;
				// Last of 101 entries; after this the iterator ends and MoveNext returns false, so
				// a full enumeration yields exactly 101 assemblies, counting any repeats.
				yield return typeof(global::DeepL.Views.AssemblyInfo)?.Assembly;
			}
		}
	}
}
