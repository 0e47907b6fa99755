/*
 * Collects a username and password for a dialog, with each bound property raising change
 * notifications through the base class. The Submit and Cancel commands record the outcome in
 * DialogResult and ChosenCredentials, then blank the username and password so the next showing
 * starts empty. Description is not cleared. Callers read the outcome after a command has run.
 */
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Dialogs
{
  public class ChooseCredentialsViewModel : ViewModelBase
  {
    private string username = string.Empty;
    private string password = string.Empty;
    private string description = string.Empty;

    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    public string Username {
      get => username;
      set => SetAndRaisePropertyChanged(ref username, value);
    }

    public string Password {
      get => password;
      set => SetAndRaisePropertyChanged(ref password, value);
    }

    public string Description {
      get => description;
      set => SetAndRaisePropertyChanged(ref description, value);
    }

    public bool DialogResult { get; private set; }

    public SimpleCommand SubmitCommand { get; }

    public SimpleCommand CancelCommand { get; }

    public ChosenCredentials ChosenCredentials { get; private set; }

    public ChooseCredentialsViewModel(ICurrentTextsViewModel currentTextsViewModel)
    {
      CurrentTextsViewModel = currentTextsViewModel;
      SubmitCommand = new SimpleCommand(OnSubmit);
      CancelCommand = new SimpleCommand(OnCancel);
    }

    private void OnSubmit()
    {
      DialogResult = true;
      // This must run before ClearFields. Otherwise the captured credentials would hold empty
      // strings.
      ChosenCredentials = new ChosenCredentials(Username, Password);
      ClearFields();
    }

    private void OnCancel()
    {
      DialogResult = false;
      // Reset to null so credentials from an earlier submit do not remain after a cancel.
      ChosenCredentials = null;
      ClearFields();
    }

    private void ClearFields()
    {
      Username = string.Empty;
      Password = string.Empty;
    }
  }
}
