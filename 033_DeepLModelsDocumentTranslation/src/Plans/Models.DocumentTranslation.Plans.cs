/*
 * Defines document-translation plans: a ranked product enum, the plan interface with its file
 * checks, and the plan implementation. A plan copies the per-extension size limits it is given and
 * derives its monthly file count and upgrade flags from the product. It then answers whether a
 * file name or extension, with an optional size, is allowed. Rank comparisons use the enum's
 * numeric order.
 */
#nullable enable

using DeepL.Models.Oidc.Api;

namespace DeepL.Models.DocumentTranslation.Plans {
    public enum DocumentTranslationProduct {
        /// <summary>
        /// Unspecified is -1, so it ranks below Anonymous in IsRankedLowerAs and IsRankedHigherAs
        /// comparisons.
        /// </summary>
        Unspecified = -1,
        Anonymous = 0,
        Free,
        ProStarter,
        ProAdvanced,
        ProUltimate
    }

    /// <summary>
    /// Holds information about specifics of a plan regarding DocumentTranslation
    /// </summary>
    public interface IDocumentTranslationPlan {
        DocumentTranslationProduct Product { get; }
        bool CanGetWithSignUp { get; }
        bool CanGetWithPro { get; }
        bool CanTryOut { get; }
        int FilesPerMonth { get; }
        IDictionary<string, long> AllowedFileSizes { get; }

        /// <summary>
        /// Checks if plan is ranked lower in the hierarchy of DocumentTranslationProducts.
        /// Beginning with DocumentTranslationProduct.Anonymous and ascending until Pro.
        /// </summary>
        /// <param name="accountProduct">Plan that should be ranked higher</param>
        /// <returns>Whether the plan ranks lower than the account product</returns>
        bool IsRankedLowerAs(DocumentTranslationProduct accountProduct);
        bool IsRankedHigherAs(DocumentTranslationProduct accountProduct);
        bool IsFileAllowed(string filename, long? fileSize = null);
        bool IsFileExtensionAllowed(string fileExtension, long? fileSize = null);
        long GetAllowedFileSize(string extension);
    }

    /// <summary>
    /// Provides plans of DocumentTranslation
    /// </summary>
    public interface IDocumentTranslationPlanManager {
        IEnumerable<DocumentTranslationProduct> DocumentTranslationProducts { get; }
        IEnumerable<IDocumentTranslationPlan> DocumentTranslationPlans { get; }
        IDocumentTranslationPlan GetPlan(DocumentTranslationProduct accountProduct);
    }

    public interface ICurrentDocumentTranslationPlan {
        IDocumentTranslationPlan CurrentDocumentTranslationPlan { get; }
        IObservable<IDocumentTranslationPlan> ObserveCurrentDocumentTranslationPlanChanges { get; }
        DocumentTranslationProduct CurrentDocumentTranslationProduct { get; }
    }

    internal sealed class DocumentTranslationPlan : IDocumentTranslationPlan {
        public DocumentTranslationProduct Product { get; }

        public bool CanGetWithSignUp => Product == DocumentTranslationProduct.Free;

        public bool CanGetWithPro => Product is DocumentTranslationProduct.ProStarter or DocumentTranslationProduct.ProAdvanced or DocumentTranslationProduct.ProUltimate;

        /// <summary>
        /// ProUltimate is not included here, although CanGetWithPro includes it.
        /// </summary>
        public bool CanTryOut => Product is DocumentTranslationProduct.ProStarter or DocumentTranslationProduct.ProAdvanced;

        public int FilesPerMonth { get; }
        public IDictionary<string, long> AllowedFileSizes { get; }

        public DocumentTranslationPlan(DocumentTranslationProduct product, UserFeaturesDocumentTranslation userFeaturesDocumentTranslation) {
            Product = product;
            // Copied with the default comparer, so later changes to the features' dictionary do
            // not reach the plan, and extension lookups are case-sensitive: ".PDF" is not found
            // when only ".pdf" is listed.
            AllowedFileSizes = new Dictionary<string, long>(userFeaturesDocumentTranslation.FileSizeLimitsInBytes);
            // Anonymous, Free and Unspecified all fall to 3.
            FilesPerMonth = product switch {
                DocumentTranslationProduct.ProStarter  => 5,
                DocumentTranslationProduct.ProAdvanced => 20,
                DocumentTranslationProduct.ProUltimate => 100,
                _                                      => 3
            };
        }

        /// <inheritdoc />
        public bool IsRankedLowerAs(DocumentTranslationProduct accountProduct) {
            // Compares enum values, e.g. ProStarter (2) is lower than ProAdvanced (3); equal
            // products are neither lower nor higher.
            return Product < accountProduct;
        }

        /// <inheritdoc />
        public bool IsRankedHigherAs(DocumentTranslationProduct accountProduct) {
            return Product > accountProduct;
        }

        public bool IsFileAllowed(string filename, long? fileSize = null) {
            var extension = DocumentFileExtensions.GetExtension(filename);

            return IsFileExtensionAllowed(extension, fileSize);
        }

        public bool IsFileExtensionAllowed(string fileExtension, long? fileSize = null) {
            // An unlisted extension is rejected regardless of size, and a null size skips the
            // limit check; otherwise the limit is inclusive. With the local ProStarter limits, a
            // .pdf of 10485760 bytes passes and one of 10485761 bytes fails.
            return AllowedFileSizes.ContainsKey(fileExtension) && (fileSize == null || fileSize <= GetAllowedFileSize(fileExtension));
        }

        public long GetAllowedFileSize(string extension) {
            // Returns 0 for unlisted extensions; IsFileExtensionAllowed does not reach this for
            // them because it checks the key first.
            return AllowedFileSizes.TryGetValue(extension, out var size) ? size : 0;
        }
    }
}
