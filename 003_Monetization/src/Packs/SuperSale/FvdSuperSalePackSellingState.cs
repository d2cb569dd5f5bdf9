/*
 * Like its Fvc sibling, a super sale state enum without named values.
 */
namespace Monetization.Packs.SuperSale
{
    public enum FvdSuperSalePackSellingState
    {
    }
}
