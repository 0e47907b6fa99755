namespace DeepL.Models.Tooling.Features;

/// <summary>
/// A tooling call failed for a reason the caller can name; subtypes say which.
/// </summary>
[Serializable]
public class ToolingException : Exception
{
    #region Initialization

    public ToolingException() { }
    public ToolingException(string message) : base(message) { }
    public ToolingException(string message, Exception innerException) : base(message, innerException) { }

    #endregion
}
