/*
 * Wraps an Rx CompositeDisposable so that disposables can be collected with += and disposed
 * together. The implicit conversion lets a CompositeDisposable be assigned straight to a wrapper
 * variable.
 */
using System;
using System.Reactive.Disposables;

namespace DeepL.Utilities.Disposables
{
    public sealed class CompositeDisposableWrapper :IDisposable
    {
        private readonly CompositeDisposable disposable;

        public CompositeDisposableWrapper(CompositeDisposable disposable)
        {
            this.disposable = disposable;
        }

        public static implicit operator CompositeDisposableWrapper(CompositeDisposable disposable)
        {
            return new CompositeDisposableWrapper(disposable);
        }

        /// <summary>
        /// Adds to the wrapped composite and returns the same wrapper, so x += d changes the shared
        /// group rather than building a new one.
        /// </summary>
        public static CompositeDisposableWrapper operator +(CompositeDisposableWrapper @this, IDisposable disposable)
        {
            @this.disposable.Add(disposable);
            return @this;
        }

        public void Dispose()
        {
            disposable.Dispose();
        }
    }
}
