namespace DeepL.Views
{
    /// <summary>
    /// Allows at most maxRecoveries recoveries within a sliding window of windowMilliseconds; past
    /// that, TryRecover says no and the exception takes the crash path.
    /// </summary>
    internal sealed class RecoveryGate
    {
        private readonly int maxRecoveries;
        private readonly long windowMilliseconds;
        private readonly Queue<long> recoveries = new();
        private readonly object gate = new();

        public RecoveryGate(int maxRecoveries, long windowMilliseconds)
        {
            this.maxRecoveries = maxRecoveries;
            this.windowMilliseconds = windowMilliseconds;
        }

        /// <summary>
        /// Records a recovery at nowMilliseconds (e.g. Environment.TickCount64) if the cap allows it.
        /// </summary>
        public bool TryRecover(long nowMilliseconds)
        {
            lock (gate)
            {
                while (recoveries.Count > 0 && nowMilliseconds - recoveries.Peek() >= windowMilliseconds)
                {
                    recoveries.Dequeue();
                }

                if (recoveries.Count >= maxRecoveries)
                {
                    return false;
                }

                recoveries.Enqueue(nowMilliseconds);
                return true;
            }
        }
    }
}
