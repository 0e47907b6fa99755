/*
 * Routes gRPC's internal log output into the application logger and controls gRPC's debug tracing
 * through the GRPC_TRACE and GRPC_VERBOSITY environment variables. The constructor records both
 * variables and gRPC's current logger before changing anything, then activates debug logging only
 * if the developer option asks for it. Activate and Deactivate can also be called later, and
 * Dispose deactivates, putting the recorded state back. Each log method forwards to the same-level
 * method of the application logger.
 */
using Grpc.Core;
using System;
using System.Diagnostics.CodeAnalysis;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Logging;

namespace DeepL.Rpc
{
    [ExcludeFromCodeCoverage]
    internal class GrpcToSerilogLogger : Grpc.Core.Logging.ILogger, IGrpcLogger
    {
        private readonly ILogger logger = null!;
        private readonly IEnvironmentVariableManager environmentVariableManager = null!;

        /// <summary>
        /// Unset variables are recorded as empty strings, so deactivating writes an empty value
        /// rather than removing the variable.
        /// </summary>
        private readonly string oldTrace = null!;
        private readonly string oldVerbosity = null!;
        private readonly Grpc.Core.Logging.ILogger? oldLogger;

        public GrpcToSerilogLogger(ILogger logger, IEnvironmentVariableManager environmentVariableManager, IReadDeveloperOptions developerOptionsHandling)
        {
            this.logger = logger;
            this.environmentVariableManager = environmentVariableManager;

            this.oldTrace = this.environmentVariableManager.GetEnvironmentVariable("GRPC_TRACE") ?? string.Empty;
            this.oldVerbosity = this.environmentVariableManager.GetEnvironmentVariable("GRPC_VERBOSITY") ?? string.Empty;
            // Captured before Activate can replace it, so it is the logger that was in place
            // before this object existed.
            this.oldLogger = GrpcEnvironment.Logger;

            if (developerOptionsHandling.GrpcDebugLogging)
            {
                Activate();
            }
        }

        public void Activate()
        {
            // Turns on all trace categories except the two timer ones, at debug verbosity, and
            // then makes this object gRPC's logger.
            this.environmentVariableManager.SetEnvironmentVariable("GRPC_TRACE", "all,-timer,-timer_check");
            this.environmentVariableManager.SetEnvironmentVariable("GRPC_VERBOSITY", "DEBUG");
            GrpcEnvironment.SetLogger(this);
        }

        public void Deactivate()
        {
            environmentVariableManager.SetEnvironmentVariable("GRPC_TRACE", oldTrace);
            environmentVariableManager.SetEnvironmentVariable("GRPC_VERBOSITY", oldVerbosity);

            // If gRPC had no logger when this object was created, this object stays installed as
            // gRPC's logger after deactivation.
            if (this.oldLogger != null)
            {
                GrpcEnvironment.SetLogger(this.oldLogger);
            }
        }

        /// <summary>
        /// Every type gets this same instance, so messages carry no per-type context.
        /// </summary>
        public Grpc.Core.Logging.ILogger ForType<T>()
        {
            return this;
        }

        public void Debug(string message)
        {
            this.logger.Debug(message);
        }

        public void Debug(string format, params object[] formatArgs)
        {
            this.logger.Debug(format, formatArgs);
        }

        public void Info(string message)
        {
            this.logger.Info(message);
        }

        public void Info(string format, params object[] formatArgs)
        {
            this.logger.Info(format, formatArgs);
        }

        public void Warning(string message)
        {
            this.logger.Warning(message);
        }

        public void Warning(string format, params object[] formatArgs)
        {
            this.logger.Warning(format, formatArgs);
        }

        public void Warning(Exception exception, string message)
        {
            // The app logger takes the exception first, as gRPC does, so it is logged as the
            // exception and not as a format argument of the message.
            this.logger.Warning(exception, message);
        }

        public void Error(string message)
        {
            this.logger.Error(message);
        }

        public void Error(string format, params object[] formatArgs)
        {
            this.logger.Error(format, formatArgs);
        }

        public void Error(Exception exception, string message)
        {
            this.logger.Error(exception, message);
        }

        /// <summary>
        /// Runs Deactivate even if Activate never ran, which still rewrites both variables with
        /// their recorded values.
        /// </summary>
        public void Dispose()
        {
            Deactivate();
        }
    }
}
