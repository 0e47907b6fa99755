/*
 * Carries the pipe name that both ends of the channel use.
 */
namespace DeepL.Utilities.Ipc
{
    public sealed class IpcPipeConfig
    {
        public string Name { get; }

        public IpcPipeConfig(string name)
        {
            Name = name;
        }
    }
}
