/*
 * Reads the system clock for IDateTimeOffsetSource; IContainerInstance makes the container keep
 * one instance.
 */
using System;
using DeepL.Utilities.DI;

namespace DeepL.Utilities
{
    internal sealed class DateTimeOffsetSource : IDateTimeOffsetSource, IContainerInstance
    {
        public DateTimeOffset Now => DateTimeOffset.Now;
        public DateTimeOffset UtcNow => DateTimeOffset.UtcNow;
    }
}
