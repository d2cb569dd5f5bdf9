namespace Monetization.Services
{
    public interface IAlreadyHaveKeyUiServiceSpy
    {
    }
}
