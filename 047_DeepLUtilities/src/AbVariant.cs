namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Variant of an A/B experiment (beside ABExperimentation/ABVariant.cs, whose path differs only in case);
    /// VariantA and VariantB are the same values under the names some
    /// callers use.
    /// </summary>
    public enum AbVariant
    {
        A,
        B,
        VariantA = A,
        VariantB = B
    }
}
