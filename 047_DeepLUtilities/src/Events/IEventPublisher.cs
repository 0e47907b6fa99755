namespace DeepL.Utilities.Events
{
    /// <summary>
    /// Publishes app-wide messages to whoever observes their type.
    /// </summary>
    public interface IEventPublisher
    {
        void Publish(object message);
    }
}
