using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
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
        var directory = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        using (var logger = new Logger(new LogFolder(directory)))
        {
            logger.Info("DeepL starting with {Arguments}", "--minimized");
        }

        var file = Assert.Single(Directory.GetFiles(directory, "deepl*.log"));
        Assert.Contains("[INF] DeepL starting with --minimized", File.ReadAllText(file));
        Directory.Delete(directory, true);
    }
}
