/*
 * Marks view models that report property changes through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Common.ViewModels
{
    public interface IViewModelBase : INotifyPropertyChanged
    {
    }
}
