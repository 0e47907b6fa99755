/*
 * Contract for replacing the source text with the translation, exposing the paste state and a
 * signal asking the window to regain focus.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeepL.ViewModels.QuickTranslate.Replace;

public interface IQuickTranslateReplaceViewModel
{
    public IObservable<Unit> ObserveFocus { get; }
    public ICommand ReplaceSourceTextCommand { get; }
    public QuickTranslationPasteState QuickTranslationPasteState { get; }
    Task ReplaceSourceTextAsync(QuickTranslateTrigger trigger);
}
