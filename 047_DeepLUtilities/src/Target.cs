namespace DeepL.Utilities
{
    /// <summary>
    /// Names of the assemblies that the parts open their internals to.
    /// </summary>
    public static class Target
    {
        public const string ModelsTest = "Client.Tests";
    }
}
