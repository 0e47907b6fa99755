using DeepL.Utilities.BrExt;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Messages;

namespace DeepL.Models.NativeMessaging;

/// <summary>
/// A message of the browser extension brings the app's window up. No message processors (handshake,
/// translate) are part of this version, so the content itself is not read; only its length is logged.
/// </summary>
internal sealed class NativeMessagingCommunication : INativeMessagingCommunication, IContainerInstance
{
    private readonly IEventPublisher eventPublisher;
    private readonly ILogger logger;

    public NativeMessagingCommunication(IEventPublisher eventPublisher, ILogger logger)
    {
        this.eventPublisher = eventPublisher;
        this.logger = logger;
    }

    public void ProcessReceivedMessage(string message)
    {
        logger.Info("Native messaging message of length {MessageLength} received", message.Length);
        eventPublisher.Publish(new ShowWindow());
    }
}
