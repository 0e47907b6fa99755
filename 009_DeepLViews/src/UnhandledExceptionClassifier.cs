using System.Runtime.InteropServices;
using Grpc.Core;

namespace DeepL.Views
{
    /// <summary>
    /// Sorts the app's unhandled exceptions into the known, recoverable or non-actionable kinds by
    /// their type, HRESULT and the frames they were thrown from.
    /// </summary>
    internal static class UnhandledExceptionClassifier
    {
        /// <summary>
        /// Faults that are logged as warnings, not as crashes.
        /// </summary>
        public enum NonActionableFault
        {
            /// <summary>
            /// The runtime could not marshal a native exception (SEHException, corrupted state).
            /// </summary>
            ExceptionInteropCorruption,

            /// <summary>
            /// Windows ran out of window handles or GDI resources (Win32Exception "Not enough quota").
            /// </summary>
            OutOfSystemResources,
        }

        // DWM_E_COMPOSITIONDISABLED
        private const int dwmCompositionDisabled = unchecked((int)0x80263001);
        // ERROR_NOT_ENOUGH_QUOTA as HRESULT
        private const int notEnoughQuota = unchecked((int)0x80070718);

        public static bool IsDwmGlassFrameFailure(Exception exception) =>
            Flatten(exception).Any(e => IsDwmCompositionDisabled(e)
                                        || (e is COMException or ExternalException && StackContains(e, "DwmExtendFrameIntoClientArea")));

        public static bool IsDwmCompositionDisabled(Exception exception) =>
            Flatten(exception).Any(e => e.HResult == dwmCompositionDisabled);

        public static bool IsOutOfMemory(Exception exception) =>
            Flatten(exception).Any(e => e is OutOfMemoryException);

        public static bool IsWpfRenderPath(Exception exception) =>
            Flatten(exception).Any(e => StackContains(e, "System.Windows.Media.") || StackContains(e, "System.Windows.Media.Composition"));

        public static bool IsFontFaceLoadFailure(Exception exception) =>
            Flatten(exception).Any(e => (e is FileNotFoundException || e.GetType().Name == "FileFormatException") && (StackContains(e, "MS.Internal.Text") || StackContains(e, "System.Windows.Media.GlyphTypeface")));

        public static bool IsSystemResourceRefreshFailure(Exception exception) =>
            Flatten(exception).Any(e => StackContains(e, "System.Windows.SystemResources"));

        public static bool IsWindowRestoreBoundsFailure(Exception exception) =>
            Flatten(exception).Any(e => StackContains(e, "RestoreBounds") || StackContains(e, "UpdateWindowSettings"));

        public static bool IsDispatcherProcessingSuspendedFailure(Exception exception) =>
            Flatten(exception).Any(e => e is InvalidOperationException && StackContains(e, "Dispatcher.") && e.Message.Contains("suspended", StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// True when every inner exception is a failed remote call.
        /// </summary>
        public static bool IsOnlyRpcFailures(AggregateException exception) =>
            exception.Flatten().InnerExceptions is { Count: > 0 } inner && inner.All(e => e is RpcException);

        public static NonActionableFault? GetNonActionableFault(Exception exception)
        {
            var all = Flatten(exception).ToList();
            if (all.Any(e => e is SEHException))
            {
                return NonActionableFault.ExceptionInteropCorruption;
            }

            if (all.Any(e => e.HResult == notEnoughQuota || e is System.ComponentModel.Win32Exception { NativeErrorCode: 1816 }))
            {
                return NonActionableFault.OutOfSystemResources;
            }

            return null;
        }

        private static IEnumerable<Exception> Flatten(Exception exception)
        {
            for (Exception? current = exception; current is not null; current = current.InnerException)
            {
                if (current is AggregateException aggregate)
                {
                    foreach (var inner in aggregate.Flatten().InnerExceptions.SelectMany(Flatten))
                    {
                        yield return inner;
                    }
                }

                yield return current;
            }
        }

        private static bool StackContains(Exception exception, string frame) =>
            exception.StackTrace?.Contains(frame, StringComparison.Ordinal) == true;
    }
}
