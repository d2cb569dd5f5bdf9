/*
 * FastSpring subtitles pack flow with the same members as the plain one and a FastSpring-specific
 * State type.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.SubtitlesWithFastSpring;

namespace Monetization.Wizards.SubtitlesWithFastSpring
{
    public interface ISubtitlesPackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        void Start();
        SubtitlesPackSellingStateWithFastSpring State {get;}
    }
}
