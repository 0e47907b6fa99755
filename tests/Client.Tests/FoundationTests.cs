/*
 * Checks three basic utilities on their own. The EventAggregator delivers a message only to
 * observers of that message's type. The Logger writes a formatted line into a log file in the
 * directory that its provider names. Url joins a base, a sub-path with its own query, and a custom
 * query, with a single separator between each part and with names and values escaped.
 */
using System.Collections.Immutable;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Url;
using DeepL.ViewModels.Translator.Browser;
using Xunit;

namespace Client.Tests;

public class FoundationTests
{
    private record Published(string Text);

    [Fact]
    public void EventAggregatorDeliversAPublishedMessageToItsTypesObserver()
    {
        var events = new EventAggregator();
        var received = new List<Published>();
        using var subscription = events.Observe<Published>().Subscribe(received.Add);

        // A string is published first, so the assertion also shows that a message of another type
        // does not reach the Published observer.
        events.Publish("another type");
        events.Publish(new Published("file.docx"));

        Assert.Equal(new[] { new Published("file.docx") }, received);
    }

    private sealed class LogFolder(string directory) : ILogFileProvider
    {
        public string LogDirectory => directory;
        public string[] LogFileNames => [];
    }

    [Fact]
    public void LoggerWritesALineToTheDailyLogFile()
    {
        // The Guid in the folder name keeps each run's log files apart from files left by other
        // runs.
        var directory = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        // The using block ends before the file is read, so the logger has finished with the file
        // by the time it is checked.
        using (var logger = new Logger(new LogFolder(directory)))
        {
            logger.Info("DeepL starting with {Arguments}", "--minimized");
        }

        // Assert.Single also requires that exactly one file matching deepl*.log was created.
        var file = Assert.Single(Directory.GetFiles(directory, "deepl*.log"));
        Assert.Contains("[INF] DeepL starting with --minimized", File.ReadAllText(file));
        Directory.Delete(directory, true);
    }

    [Fact]
    public void UrlJoinsSubPathAndQueriesWithOneSeparatorEach()
    {
        // The base's trailing slash and the sub-path's leading slash become one. The custom pair
        // is joined to cta=header with &, and its space and ampersand become %20 and %26.
        var url = new Url("https://www.deepl.com/", false)
            .AppendSubPathAndQuery("/pro?cta=header")
            .AppendQuery(new MultipleCustomUrlQuery(ImmutableList.Create(Tuple.Create("utm campaign", "a&b"))));

        Assert.Equal("https://www.deepl.com/pro", url.FullPath);
        Assert.Equal("https://www.deepl.com/pro?cta=header&utm%20campaign=a%26b", url.FullPathWithQuery);
    }
}
