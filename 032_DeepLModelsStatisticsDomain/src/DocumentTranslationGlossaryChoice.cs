/*
 * Glossary choice values for document translation statistics; GlossaryUsed equals GlossaryApplied
 * (3) and NoGlossariesAvailable equals NoGlossariesExisted (5), so each pair compares equal.
 */
namespace DeepL.Models.Statistics.Domain;

public enum DocumentTranslationGlossaryChoice
{
    GlossarySelected,
    GlossaryNotSelected,
    NoGlossaryAvailable,
    GlossaryApplied,
    NoGlossaryApplied,
    NoGlossariesExisted,
    NoGlossaryCreated,
    GlossaryUsed = GlossaryApplied,
    NoGlossariesAvailable = NoGlossariesExisted,
}
