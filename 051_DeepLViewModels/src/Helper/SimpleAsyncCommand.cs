using System.Windows.Input;

namespace DeepL.ViewModels.Helper;

/// <summary>
/// Command that starts an asynchronous action, optionally only while a condition holds; the
/// parameter is ignored.
/// </summary>
public class SimpleAsyncCommand : ICommand
{
    private readonly Func<Task> execute;
    private readonly Func<bool> canExecute;

    public event EventHandler CanExecuteChanged;

    public SimpleAsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
    {
        this.execute = execute;
        this.canExecute = canExecute;
    }

    public bool CanExecute(object parameter) => canExecute?.Invoke() ?? true;

    /// <summary>ICommand has no result to wait for, so the action runs on without being awaited by the caller.</summary>
    public async void Execute(object parameter)
    {
        if (CanExecute(parameter))
        {
            await execute();
        }
    }
}
