namespace DeepL.Utilities.Events
{
    /// <summary>
    /// Publishes and observes app-wide messages.
    /// </summary>
    public interface IEventAggregator : IEventPublisher, IEventObserver
    {
    }
}
