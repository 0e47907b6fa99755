namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Marks a class that opens a scope of its own each time it is created.
    /// </summary>
    public interface ITransientScopeRoot
    {
    }
}
