/*
 * Tray popup contract with a settable waiting time and events for speeding up or closing.
 */
using System;
using System.ComponentModel;

namespace Monetization.ViewModels
{
    public interface ITrayOfferPopupViewModel : INotifyPropertyChanged
    {
        event Action SpeedUp;
        event Action OfferClosed;
        TimeSpan WaitingTime { get; set; }
    }
}
