/*
 * Exposes a single event, raised when the user presses continue.
 */
using System;

namespace Monetization.ViewModels
{
    public interface IGiftViewModel
    {
        event Action ContinuePressed;
    }
}
