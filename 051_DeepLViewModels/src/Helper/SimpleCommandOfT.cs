using System.Windows.Input;

namespace DeepL.ViewModels.Helper;

/// <summary>
/// Command that hands its parameter, as <typeparamref name="T"/>, to an action.
/// </summary>
public class SimpleCommand<T> : ICommand
{
    private readonly Action<T> execute;

    public event EventHandler CanExecuteChanged;

    public SimpleCommand(Action<T> execute)
    {
        this.execute = execute;
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute((T)parameter);
}
