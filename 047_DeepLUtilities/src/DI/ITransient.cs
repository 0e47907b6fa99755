namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Marks a class of which the container creates a new instance each time it is asked for one.
    /// </summary>
    public interface ITransient
    {
    }
}
