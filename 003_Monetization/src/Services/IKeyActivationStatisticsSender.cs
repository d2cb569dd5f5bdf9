namespace Monetization.Services
{
    /// <summary>
    /// Reports an activated key. Handed in by the program.
    /// </summary>
    public interface IKeyActivationStatisticsSender
    {
        void SendKeyActivation(string key);
    }
}
