/*
 * Records each log call as its severity and message template, and drops the property values and
 * exceptions. Tests can therefore match exact templates such as "Unknown Statistic {Statistic}".
 * Every severity method forwards to the first Log overload, so Entries holds the calls in order.
 */
using DeepL.Utilities.Logging;

namespace Client.Tests;

/// <summary>Keeps what the code under test logs, so a test can see its errors.</summary>
public sealed class TestLogger : ILogger
{
    public List<(Severity Severity, string Template)> Entries { get; } = [];
    /// <summary>
    /// The templates of error entries only; it reads Entries afresh each time it is enumerated.
    /// </summary>
    public IEnumerable<string> Errors => Entries.Where(e => e.Severity == Severity.Error).Select(e => e.Template);

    public void Log(Severity severity, string messageTemplate, params object?[] propertyValues) => Entries.Add((severity, messageTemplate));
    /// <summary>
    /// The exception is not kept, only the severity and the template.
    /// </summary>
    public void Log(Severity severity, Exception exception, string messageTemplate, params object?[] propertyValues) => Entries.Add((severity, messageTemplate));
    public void Debug(string messageTemplate, params object?[] propertyValues) => Log(Severity.Debug, messageTemplate);
    public void Debug(Exception exception, string messageTemplate, params object?[] propertyValues) => Log(Severity.Debug, messageTemplate);
    public void Info(string messageTemplate, params object?[] propertyValues) => Log(Severity.Info, messageTemplate);
    public void Info(Exception exception, string messageTemplate, params object?[] propertyValues) => Log(Severity.Info, messageTemplate);
    public void Warning(string messageTemplate, params object?[] propertyValues) => Log(Severity.Warning, messageTemplate);
    public void Warning(Exception exception, string messageTemplate, params object?[] propertyValues) => Log(Severity.Warning, messageTemplate);
    public void Error(string messageTemplate, params object?[] propertyValues) => Log(Severity.Error, messageTemplate);
    public void Error(Exception exception, string messageTemplate, params object?[] propertyValues) => Log(Severity.Error, messageTemplate);
    /// <summary>
    /// Fatal is recorded as Error, so fatal calls also appear in Errors.
    /// </summary>
    public void Fatal(Exception exception, string messageTemplate, params object?[] propertyValues) => Log(Severity.Error, messageTemplate);
}
