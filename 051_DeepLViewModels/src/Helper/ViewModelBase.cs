using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DeepL.ViewModels.Helper;

/// <summary>
/// Base of the view models: raises PropertyChanged for bound views and hands disposal on to
/// <see cref="OnDispose"/>.
/// </summary>
public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Stores the value and raises PropertyChanged, only when it differs from the current one.
    /// </summary>
    /// <returns>Whether the value changed.</returns>
    protected bool SetAndRaisePropertyChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        field = value;
        RaisePropertyChanged(propertyName);
        return true;
    }

    /// <summary>An empty name tells bound views that every property changed.</summary>
    protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public void Dispose()
    {
        OnDispose();
    }

    protected virtual void OnDispose()
    {
    }
}
