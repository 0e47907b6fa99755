/*
 * Holds immutable value types for usage limits: per-user and per-team document counts with their
 * limits over a time interval, plus empty defaults for when nothing is known.
 */
#nullable enable

using System.ComponentModel;

namespace DeepL.Models.DocumentTranslation {
    [ImmutableObject(true)]
    [DataObject]
    public sealed class Quotas {
        public int DocumentQuota { get; }

        public int DocumentQuotaLimit { get; }

        public int TeamDocumentQuota { get; }

        public int TeamDocumentQuotaLimit { get; }

        public TimeInterval Interval { get; }

        public Quotas(TimeInterval interval, int documentQuota, int documentQuotaLimit, int teamDocumentQuota, int teamDocumentQuotaLimit){
            Interval = interval;
            DocumentQuota = documentQuota;
            DocumentQuotaLimit = documentQuotaLimit;
            TeamDocumentQuota = teamDocumentQuota;
            TeamDocumentQuotaLimit = teamDocumentQuotaLimit;
        }

        /// <summary>
        /// A shared all-zero instance whose interval is TimeInterval.Empty.
        /// </summary>
        public static Quotas Empty { get; } = new(TimeInterval.Empty,0,0,0,0);
    }

    [ImmutableObject(true)]
    [DataObject]
    public sealed class TimeInterval : IEquatable<TimeInterval> {
        public DateTimeOffset Begin { get; }

        public DateTimeOffset End { get; }

        public TimeInterval(DateTimeOffset begin, DateTimeOffset end) {
            // A zero-length interval with begin equal to end is accepted, and Empty relies on
            // this; only a begin after end throws, and the exception names end.
            if (begin > end) {
                throw new ArgumentOutOfRangeException(nameof(end));
            }

            Begin = begin;
            End = end;
        }

        public override bool Equals(object? obj) => obj is TimeInterval other && Equals(other);

        public bool Equals(TimeInterval? other) => other != null && Begin == other.Begin && End == other.End;

        /// <summary>
        /// Stays consistent with Equals because equal DateTimeOffset values hash alike; Empty
        /// hashes to 0 because both bounds XOR away.
        /// </summary>
        public override int GetHashCode() => Begin.GetHashCode() ^ End.GetHashCode();

        public static TimeInterval Empty { get; } = new(DateTimeOffset.MinValue, DateTimeOffset.MinValue);
    }
}
