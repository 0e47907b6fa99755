/*
 * Defines an enum with exactly two members, A and B.
 */
namespace DeepL.Utilities.ABExperimentation
{
    public enum ABVariant
    {
        A,
        B
    }
}
