/*
 * Declares no members, so implementing it adds no obligations.
 */
namespace Monetization.Services
{
    public interface IPaidFunctionalityAttentionPopupThumbnailProvider
    {
    }
}
