/*
 * An enum for super sale selling states that declares no named values.
 */
namespace Monetization.Packs.SuperSale
{
    public enum FvcSuperSalePackSellingState
    {
    }
}
