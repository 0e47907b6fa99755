/*
 * Forwards reads and writes of environment variables to System.Environment, which acts on the
 * current process only. A missing key reads as null.
 */
namespace DeepL.Utilities.Environment
{
    public class EnvironmentVariableManager : IEnvironmentVariableManager
    {
        public void SetEnvironmentVariable(string key, string value)
        {
            System.Environment.SetEnvironmentVariable(key, value);
        }

        public string GetEnvironmentVariable(string key)
        {
            return System.Environment.GetEnvironmentVariable(key);
        }
    }
}
