namespace DeepL.Models.Messages;

/// <summary>
/// Base of the messages models publish to the rest of the program.
/// </summary>
public abstract class Message
{
}
