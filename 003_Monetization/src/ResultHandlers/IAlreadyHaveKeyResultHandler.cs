namespace Monetization.ResultHandlers
{
    public interface IAlreadyHaveKeyResultHandler
    {
    }
}
