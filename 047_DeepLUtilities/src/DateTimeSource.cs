/*
 * Reads the local system clock for IDateTimeSource; without any marker it is registered per
 * request.
 */
using System;

namespace DeepL.Utilities
{
    internal sealed class DateTimeSource : IDateTimeSource
    {
        public DateTime Now => DateTime.Now;
    }
}
