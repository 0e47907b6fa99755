/*
 * Declares setting and getting an environment variable by its key.
 */
namespace DeepL.Utilities.Environment
{
    public interface IEnvironmentVariableManager
    {
        void SetEnvironmentVariable(string key, string value);

        string GetEnvironmentVariable(string key);
    }
}
