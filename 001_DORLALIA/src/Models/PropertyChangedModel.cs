using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DORLALIA.Models;

/// <summary>
/// Raises PropertyChanged for bound models; SetValue stores and notifies only when the value
/// differs from the one held.
/// </summary>
public class PropertyChangedModel : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return;
        field = value;
        OnPropertyChanged(propertyName);
    }

    public void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
