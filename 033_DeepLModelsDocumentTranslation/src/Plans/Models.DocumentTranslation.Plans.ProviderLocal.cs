/*
 * Supplies document-translation features for a product from fixed in-code values. Anonymous, free
 * and any other unlisted products share the offline default. Each pro tier gets the Pro service
 * level, formality support and its own per-extension file size limits in bytes.
 */
#nullable enable

using DeepL.Models.Oidc.Api;

namespace DeepL.Models.DocumentTranslation.Plans {
    /// <summary>
    /// Interface for a service that will provide <see cref="UserFeaturesDocumentTranslation"/> dependent on <see cref="DocumentTranslationProduct"/>
    /// </summary>
    public interface IUserFeaturesDocumentTranslationProvider {
        UserFeaturesDocumentTranslation GetDocTransUserFeatures(DocumentTranslationProduct product);
    }

    internal sealed class LocalUserFeaturesDocumentTranslationProvider : IUserFeaturesDocumentTranslationProvider {
        public UserFeaturesDocumentTranslation GetDocTransUserFeatures(DocumentTranslationProduct product) {
            return product switch {
                DocumentTranslationProduct.Anonymous => UserFeatures.OfflineDefault.DocumentTranslation,
                DocumentTranslationProduct.Free => UserFeatures.OfflineDefault.DocumentTranslation,
                DocumentTranslationProduct.ProStarter => new UserFeaturesDocumentTranslation() {
                    ServiceLevel = UserFeaturesServiceLevel.Pro,
                    CanUseFormality = true,
                    FileSizeLimitsInBytes = {
                        [".doc"] = 10 * 1024 * 1024,
                        [".docx"] = 10 * 1024 * 1024,
                        [".htm"] = 5 * 1024 * 1024,
                        [".html"] = 5 * 1024 * 1024,
                        [".pdf"] = 10 * 1024 * 1024,
                        [".pptx"] = 10 * 1024 * 1024,
                        [".txt"] = 1 * 1024 * 1024,
                        [".md"] = 1024 * 1024,
                    }
                },
                DocumentTranslationProduct.ProAdvanced => new UserFeaturesDocumentTranslation() {
                    ServiceLevel = UserFeaturesServiceLevel.Pro,
                    CanUseFormality = true,
                    FileSizeLimitsInBytes = {
                        [".doc"] = 20 * 1024 * 1024,
                        [".docx"] = 20 * 1024 * 1024,
                        [".htm"] = 5 * 1024 * 1024,
                        [".html"] = 5 * 1024 * 1024,
                        [".pdf"] = 20 * 1024 * 1024,
                        [".pptx"] = 20 * 1024 * 1024,
                        [".txt"] = 1 * 1024 * 1024,
                        [".xlf"] = 10 * 1024 * 1024,
                        [".xliff"] = 10 * 1024 * 1024,
                        [".xlsx"] = 20 * 1024 * 1024,
                        [".md"] = 1 * 1024 * 1024,
                        [".srt"] = (int)(1.5 * 1024 * 1024 / 10),
                    }
                },
                DocumentTranslationProduct.ProUltimate => new UserFeaturesDocumentTranslation() {
                    ServiceLevel = UserFeaturesServiceLevel.Pro,
                    CanUseFormality = true,
                    FileSizeLimitsInBytes = {
                        [".doc"] = 30 * 1024 * 1024,
                        [".docx"] = 30 * 1024 * 1024,
                        [".htm"] = 5 * 1024 * 1024,
                        [".html"] = 5 * 1024 * 1024,
                        [".pdf"] = 30 * 1024 * 1024,
                        [".pptx"] = 30 * 1024 * 1024,
                        [".txt"] = 1 * 1024 * 1024,
                        [".xlf"] = 10 * 1024 * 1024,
                        [".xliff"] = 10 * 1024 * 1024,
                        [".xlsx"] = 30 * 1024 * 1024,
                        [".md"] = 1 * 1024 * 1024,
                        [".srt"] = (int)(2 * 1024 * 1024 / 10),
                    }
                },
                _ => UserFeatures.OfflineDefault.DocumentTranslation
            };
        }
    }
}
