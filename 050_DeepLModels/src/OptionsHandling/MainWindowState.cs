/*
 * The main window's state, saved together with its last position and size.
 */
namespace DeepL.Models.OptionsHandling;

public enum MainWindowState
{
    Normal,
    Minimized,
    Maximized
}
