namespace DeepL.ViewModels.Messages;

/// <summary>
/// The command line of another start of the app, sent to the running one over IPC.
/// </summary>
public sealed class InterProcessCallMessage
{
    public InterProcessCallMessage(string[] commandLineArgs)
    {
        CommandLineArgs = commandLineArgs;
    }

    public string[] CommandLineArgs { get; }
}
