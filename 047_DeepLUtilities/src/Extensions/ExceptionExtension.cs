/*
 * Walks an exception's InnerException chain. One method yields every link from the outer exception
 * inward, and the other tests only the innermost exception's type.
 */
using System;
using System.Collections.Generic;

namespace DeepL.Utilities.Extensions
{
    public static class ExceptionExtension
    {
        public static IEnumerable<Exception> IterateSelfAndInner(this Exception exception)
        {
            yield return exception;

            Exception child = exception.InnerException;

            while (child != null)
            {
                yield return child;

                child = child.InnerException;
            }
        }

        public static bool IsSourceOfType<T>(this Exception exception)
        {
            Exception exceptionToEvaluate = exception;

            // The ?. lets a null exception end the loop at once. Then null is T is false, so the
            // method returns false rather than throwing.
            while (exceptionToEvaluate?.InnerException != null)
            {
                exceptionToEvaluate = exceptionToEvaluate.InnerException;
            }

            return exceptionToEvaluate is T;
        }
    }
}
