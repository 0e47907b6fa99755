/*
 * Declares the logging calls the app makes: a general Log taking a Severity, and one shortcut per
 * level, with and without an exception.
 */
using System;

namespace DeepL.Utilities.Logging
{
    /// <summary>
    /// The app's log; messages are templates as Serilog takes them.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// By Serilog's template rules, propertyValues fill the named holes in order, e.g. "Loaded
        /// {Count}" with 3 logs "Loaded 3".
        /// </summary>
        void Log(Severity severity, string messageTemplate, params object?[] propertyValues);
        void Log(Severity severity, Exception exception, string messageTemplate, params object?[] propertyValues);
        void Debug(string messageTemplate, params object?[] propertyValues);
        void Debug(Exception exception, string messageTemplate, params object?[] propertyValues);
        void Info(string messageTemplate, params object?[] propertyValues);
        void Info(Exception exception, string messageTemplate, params object?[] propertyValues);
        void Warning(string messageTemplate, params object?[] propertyValues);
        void Warning(Exception exception, string messageTemplate, params object?[] propertyValues);
        void Error(string messageTemplate, params object?[] propertyValues);
        void Error(Exception exception, string messageTemplate, params object?[] propertyValues);
        /// <summary>
        /// The only level that has no overload without an exception.
        /// </summary>
        void Fatal(Exception exception, string messageTemplate, params object?[] propertyValues);
    }
}
