/*
 * Declares one parameterless Initialize entry point for the application context.
 */
namespace DeepL.Views
{
    public interface IAppContext
    {
        void Initialize();
    }
}
