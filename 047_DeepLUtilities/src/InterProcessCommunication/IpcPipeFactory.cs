/*
 * Creates both ends of one named pipe from the configured name: an inbound-only server and an
 * outbound-only client. Data therefore flows one way, from client to server.
 */
using System.IO.Pipes;

namespace DeepL.Utilities.Ipc
{
    public sealed class IpcPipeFactory
    {
        /// <summary>
        /// "." as the server name means the local computer.
        /// </summary>
        private const string localComputer = ".";
        private readonly string pipeName;

        public IpcPipeFactory(IpcPipeConfig config)
        {
            pipeName = config.Name;
        }

        public NamedPipeServerStream CreateServer()
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.In);
        }

        public NamedPipeClientStream CreateClient()
        {
            return new NamedPipeClientStream(localComputer, pipeName, PipeDirection.Out);
        }
    }
}
