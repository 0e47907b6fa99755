namespace DeepL.Models.HardBlock;

/// <summary>
/// Tells whether a text may not be translated in place and must go to the main translator.
/// </summary>
public interface IHardBlockChecker
{
    Task<bool> IsRequestHardBlockedAsync(string text);
}
