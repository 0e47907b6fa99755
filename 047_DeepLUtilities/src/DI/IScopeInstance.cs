namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Marks a class of which each scope keeps a single instance.
    /// </summary>
    public interface IScopeInstance
    {
    }
}
