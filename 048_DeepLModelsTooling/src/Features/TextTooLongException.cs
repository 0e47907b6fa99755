namespace DeepL.Models.Tooling.Features;

/// <summary>
/// The text has more characters than one request may carry.
/// </summary>
[Serializable]
public class TextTooLongException : ToolingException
{
    #region Initialization

    public TextTooLongException(int textLength, int maxLength)
        : base($"The text has {textLength} characters, at most {maxLength} are allowed.") { }
    public TextTooLongException(string message) : base(message) { }

    #endregion
}
