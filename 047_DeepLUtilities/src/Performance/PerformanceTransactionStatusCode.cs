namespace DeepL.Utilities.Performance
{
    /// <summary>
    /// Outcome a performance transaction or span finishes with.
    /// </summary>
    public enum PerformanceTransactionStatusCode
    {
        Ok,
        Cancelled,
        DeadlineExceeded,
        OutOfRange,
        PermissionDenied,
        Unauthenticated,
        ResouceExhausted,
        Unavailable,
        Internal,
        DataLoss,
        UnknownError
    }
}
