namespace DeepL.Utilities.Integrity
{
    /// <summary>
    /// Cuts a stack trace to a size a crash report takes.
    /// </summary>
    public static class StackTraceTruncation
    {
        public const int MaxLength = 8192;

        public static string Truncate(string stackTrace) =>
            stackTrace.Length <= MaxLength ? stackTrace : stackTrace[..MaxLength] + System.Environment.NewLine + "…";
    }
}
