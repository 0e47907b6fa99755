using DeepL.Utilities.DI;

namespace DeepL.Utilities.Program
{
    /// <summary>
    /// This build has no launcher of its own: the executable is the app, so every start is a proper one.
    /// </summary>
    internal sealed class ExeStartFromUserDetector : IExeStartFromUserDetector, IContainerInstance
    {
        public bool IsAppStartedViaExeFileFromUser => false;
    }
}
