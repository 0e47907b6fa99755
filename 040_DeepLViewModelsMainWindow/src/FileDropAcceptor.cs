using System.Collections.Generic;
using System.IO;
using System.Linq;
using DeepL.Utilities.Events;
using DeepL.ViewModels.Messages;

namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// Dropped files go the way of every dropped document: the document translation checks their
/// type and size and takes them.
/// </summary>
internal class FileDropAcceptor : IFileDropAcceptor
{
    private readonly IEventPublisher eventPublisher;

    public FileDropAcceptor(IEventPublisher eventPublisher)
    {
        this.eventPublisher = eventPublisher;
    }

    public IEnumerable<string> SelectFilesToAccept(IEnumerable<string> files) => files.Where(File.Exists);

    public void AcceptDrop(string[] files) => eventPublisher.Publish(new DocumentFileDropped(files));
}
