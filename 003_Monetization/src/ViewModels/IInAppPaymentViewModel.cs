/*
 * Contract for an in-app payment view: a title, a target Uri and a settable animation flag.
 */
using System;

namespace Monetization.ViewModels
{
    public interface IInAppPaymentViewModel
    {
        bool IsAnimationVisible { get; set; }
        string Title { get; }
        Uri TargetUrl { get; }
    }
}
