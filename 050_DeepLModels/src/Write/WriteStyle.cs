namespace DeepL.Models.Write;

/// <summary>
/// The style a text is rewritten into; None rewrites without a style.
/// </summary>
public enum WriteStyle
{
    None,
    simple,
}
