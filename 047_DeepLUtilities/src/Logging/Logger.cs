using System;
using System.IO;
using DeepL.Utilities.DI;
using Serilog;
using Serilog.Events;

namespace DeepL.Utilities.Logging
{
    /// <summary>
    /// Writes the app's log with Serilog to a file a day ("deepl20240131.log") in the log
    /// directory; other instances of the app may write to the same file.
    /// </summary>
    internal sealed class Logger : ILogger, IContainerInstance, IDisposable
    {
        private readonly Serilog.Core.Logger logger;

        public Logger(ILogFileProvider logFileProvider)
        {
            logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(Path.Combine(logFileProvider.LogDirectory, "deepl.log"), rollingInterval: RollingInterval.Day, shared: true)
                .CreateLogger();
        }

        public void Log(Severity severity, string messageTemplate, params object?[] propertyValues)
            => logger.Write(ToLevel(severity), messageTemplate, propertyValues);

        public void Log(Severity severity, Exception exception, string messageTemplate, params object?[] propertyValues)
            => logger.Write(ToLevel(severity), exception, messageTemplate, propertyValues);

        public void Debug(string messageTemplate, params object?[] propertyValues) => logger.Debug(messageTemplate, propertyValues);

        public void Debug(Exception exception, string messageTemplate, params object?[] propertyValues) => logger.Debug(exception, messageTemplate, propertyValues);

        public void Info(string messageTemplate, params object?[] propertyValues) => logger.Information(messageTemplate, propertyValues);

        public void Info(Exception exception, string messageTemplate, params object?[] propertyValues) => logger.Information(exception, messageTemplate, propertyValues);

        public void Warning(string messageTemplate, params object?[] propertyValues) => logger.Warning(messageTemplate, propertyValues);

        public void Warning(Exception exception, string messageTemplate, params object?[] propertyValues) => logger.Warning(exception, messageTemplate, propertyValues);

        public void Error(string messageTemplate, params object?[] propertyValues) => logger.Error(messageTemplate, propertyValues);

        public void Error(Exception exception, string messageTemplate, params object?[] propertyValues) => logger.Error(exception, messageTemplate, propertyValues);

        public void Fatal(Exception exception, string messageTemplate, params object?[] propertyValues) => logger.Fatal(exception, messageTemplate, propertyValues);

        /// <summary>
        /// Flushes and closes the file.
        /// </summary>
        public void Dispose() => logger.Dispose();

        private static LogEventLevel ToLevel(Severity severity) => severity switch
        {
            Severity.Debug => LogEventLevel.Debug,
            Severity.Info => LogEventLevel.Information,
            Severity.Warning => LogEventLevel.Warning,
            _ => LogEventLevel.Error
        };
    }
}
