/*
 * Converts the formality chosen for a document translation into the formality value the statistics
 * domain records, so both sides use one shared mapping.
 */
#nullable enable

using DeepL.Models.Statistics.Domain;

namespace DeepL.Models.DocumentTranslation.Formality {
    public enum DocTransFormality {
        Unspecified,
        Formal,
        Informal,
        Automatic
    }

    public static class DocTransFormalityExtensions {
        /// <summary>
        /// Unspecified and any undefined cast value fall through to Default; Automatic becomes
        /// PreferredConsistent.
        /// </summary>
        public static DocTransStatisticFormality ToStatisticFormality(this DocTransFormality formality) => formality switch {
            DocTransFormality.Automatic => DocTransStatisticFormality.PreferredConsistent,
            DocTransFormality.Formal    => DocTransStatisticFormality.PreferredFormal,
            DocTransFormality.Informal  => DocTransStatisticFormality.PreferredInformal,
            _                           => DocTransStatisticFormality.Default
        };
    }
}
