using System;

namespace DeepL.ViewModels.HiddenMenu;

/// <summary>
/// A hidden-menu entry that opens a dialog.
/// </summary>
public interface IShowDialogAction
{
    string Caption { get; }

    Action Action { get; }
}
