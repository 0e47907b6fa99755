namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Marks a class of which the container keeps a single instance.
    /// </summary>
    public interface IContainerInstance
    {
    }
}
