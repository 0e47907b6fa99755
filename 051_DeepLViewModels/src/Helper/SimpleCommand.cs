using System.Windows.Input;

namespace DeepL.ViewModels.Helper;

/// <summary>
/// Command that runs an action, optionally only while a condition holds; the parameter is ignored.
/// </summary>
public class SimpleCommand : ICommand
{
    /// <summary>A command that does nothing, for controls that have none bound.</summary>
    public static SimpleCommand Empty { get; } = new();

    private readonly Action execute;
    private readonly Func<bool> canExecute;

    public event EventHandler CanExecuteChanged;

    /// <summary>A command that does nothing.</summary>
    public SimpleCommand()
        : this(() => { })
    {
    }

    public SimpleCommand(Action execute, Func<bool> canExecute = null)
    {
        this.execute = execute;
        this.canExecute = canExecute;
    }

    public bool CanExecute(object parameter) => canExecute?.Invoke() ?? true;

    public void Execute(object parameter)
    {
        if (CanExecute(parameter))
        {
            execute();
        }
    }
}
