#nullable enable

using DeepL.Utilities.DI;

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// This client translates documents only through the V2 service (DocumentTranslate), so the
    /// legacy path is never in use.
    /// </summary>
    internal sealed class DocTransMigrationUsageSpecification : IDocTransMigrationUsageSpecification, IContainerInstance {
        public bool IsUsingLegacyDocTrans => false;
    }
}
