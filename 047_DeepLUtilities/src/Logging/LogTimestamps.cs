using System;
using DeepL.Utilities.DI;

namespace DeepL.Utilities.Logging
{
    internal class LogTimestamps : ILogTimestamps, IContainerInstance
    {
        private readonly ILogger logger;
        private readonly DateTime processStartTime = System.Diagnostics.Process.GetCurrentProcess().StartTime;

        public LogTimestamps(ILogger logger)
        {
            this.logger = logger;
        }

        public void LogTimestamp(string name)
        {
            logger.Info("Timestamp {Name}: {Milliseconds} ms after start", name, (long)(DateTime.Now - processStartTime).TotalMilliseconds);
        }
    }
}
