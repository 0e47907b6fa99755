namespace DeepL.Utilities.Program
{
    /// <summary>
    /// Tells a start of the bare executable by the user from a start through the app's launcher.
    /// </summary>
    public interface IExeStartFromUserDetector
    {
        bool IsAppStartedViaExeFileFromUser { get; }
    }
}
