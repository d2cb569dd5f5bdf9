/*
 * Web pack sale flow: Start it or call ShowEnterKeyInstalled, feed it results, and read its State.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.Web;

namespace Monetization.Wizards.Web
{
    public interface IWebPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        void Start();
        void ShowEnterKeyInstalled();

        event Action Completed;
        WebPackSellingState State { get; }
    }
}
