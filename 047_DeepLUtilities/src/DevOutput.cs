/*
 * Passes every line given to WriteLine to the current subscribers of ObserveOutput through one Rx
 * subject. Lines written before a subscription are not replayed, and Dispose ends the subject.
 */
using System;
using DeepL.Utilities.Extensions;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace DeepL.Utilities
{
    internal class DevOutput : IDevOutput, IDevOutputWriter
    {
        private readonly Subject<string> outputSubject = new Subject<string>();

        /// <summary>
        /// AsObservable hides the subject, so readers cannot push values themselves.
        /// </summary>
        public IObservable<string> ObserveOutput => outputSubject.AsObservable();

        public void WriteLine(string message)
        {
            outputSubject.OnNext(message);
        }

        public void Dispose()
        {
            outputSubject.Dispose();
        }
    }
}
