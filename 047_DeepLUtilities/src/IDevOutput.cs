/*
 * Exposes a stream of developer output lines for subscribers.
 */
using System;

namespace DeepL.Utilities
{
    public interface IDevOutput
    {
        IObservable<string> ObserveOutput { get; }
    }
}
