/*
 * Holds the data a message box view displays: a title, a message and an ordered list of buttons,
 * each copied field by field from a MessageBoxButtonInfo. SelectedAnswer is the only mutable
 * member. The constructor does not set it, so it keeps the enum's default until something assigns
 * it.
 */
using System;
using System.Collections.Generic;
using DeepL.ViewModels.Dialogs.Display;

namespace DeepL.ViewModels.Dialogs;

#region MessageBoxBuilder

public interface IMessageBoxViewModel
{
  string Title { get; }
  string Message { get; }
  IReadOnlyList<IMessageBoxButtonViewModel> Buttons { get; }
  MessageBoxAnswer SelectedAnswer { get; set; }
}

internal class MessageBoxViewModel : IMessageBoxViewModel
{
  public string Title { get; }
  public string Message { get; }
  public IReadOnlyList<IMessageBoxButtonViewModel> Buttons { get; }
  public MessageBoxAnswer SelectedAnswer { get; set; }

  public MessageBoxViewModel(
      Tuple<string, string> titleAndMessage,
      IReadOnlyList<IMessageBoxButtonViewModel> buttons)
  {
    // Item1 is the title and Item2 the message; the tuple itself is not stored.
    Title = titleAndMessage.Item1;
    Message = titleAndMessage.Item2;
    Buttons = buttons;
  }
}

public interface IMessageBoxButtonViewModel
{
  string Text { get; }
  MessageBoxButtonStyle Style { get; }
  bool IsCancel { get; }
  bool IsDefault { get; }
  MessageBoxAnswer Answer { get; }
  string AutomationId { get; }
}

internal class MessageBoxButtonViewModel : IMessageBoxButtonViewModel
{
  public string Text { get; }
  public MessageBoxButtonStyle Style { get; }
  public bool IsCancel { get; }
  public bool IsDefault { get; }
  public MessageBoxAnswer Answer { get; }
  public string AutomationId { get; }

  /// <summary>
  /// Answer is taken from AnswerWhenSelected; every other property is copied from the member of the
  /// same name.
  /// </summary>
  public MessageBoxButtonViewModel(MessageBoxButtonInfo info)
  {
    Text = info.Text;
    Style = info.Style;
    IsCancel = info.IsCancel;
    IsDefault = info.IsDefault;
    Answer = info.AnswerWhenSelected;
    AutomationId = info.AutomationId;
  }
}

#endregion
