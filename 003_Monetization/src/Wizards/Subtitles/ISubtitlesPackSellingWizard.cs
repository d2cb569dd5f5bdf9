/*
 * Subtitles pack sale flow: Start it, feed it offer, close and key results, and read its State.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.Subtitles;

namespace Monetization.Wizards.Subtitles
{
    public interface ISubtitlesPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();
        
        SubtitlesPackSellingState State {get;}
    }
}
