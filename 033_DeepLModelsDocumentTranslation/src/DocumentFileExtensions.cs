#nullable enable

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// File extensions as the plans list them: lower case, with the period.
    /// </summary>
    public static class DocumentFileExtensions {
        public const string Docx = ".docx";
        public const string Pptx = ".pptx";
        public const string Pdf = ".pdf";

        public static string GetExtension(string filename) => Path.GetExtension(filename).ToLowerInvariant();
    }
}
