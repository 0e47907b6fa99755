using DeepL.Utilities.Events;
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
}
