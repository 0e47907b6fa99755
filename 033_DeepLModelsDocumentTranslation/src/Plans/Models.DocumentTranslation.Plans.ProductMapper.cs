/*
 * Classifies a user into a document-translation product by checking anonymous, free and pro status
 * in that order, so the first matching flag wins.
 */
#nullable enable

using DeepL.Models.Oidc.Api;

namespace DeepL.Models.DocumentTranslation.Plans {
    internal static class DocumentTranslationProductMapper {
        public static DocumentTranslationProduct Map(IUser user) {
            if (user.IsAnonymous) {
                return DocumentTranslationProduct.Anonymous;
            }

            if (user.IsFreeAccount) {
                return DocumentTranslationProduct.Free;
            }

            if (user.IsProAccount) {
                // Vision and Api variants of a tier map to the same product; any other pro account
                // product yields Unspecified, as does a user with none of the three flags.
                return user.AccountProduct switch {
                    AccountProduct.VisionStarter or AccountProduct.ApiStarter => DocumentTranslationProduct.ProStarter,
                    AccountProduct.VisionAdvanced or AccountProduct.ApiAdvanced => DocumentTranslationProduct.ProAdvanced,
                    AccountProduct.VisionUltimate or AccountProduct.ApiUltimate => DocumentTranslationProduct.ProUltimate,
                    _ => DocumentTranslationProduct.Unspecified
                };
            }

            return DocumentTranslationProduct.Unspecified;
        }
    }
}
