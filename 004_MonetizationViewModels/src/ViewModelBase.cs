/*
 * Raises PropertyChanged for a name passed as a string, so each caller must pass the exact
 * property name.
 */
using System.ComponentModel;

namespace Monetization.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
