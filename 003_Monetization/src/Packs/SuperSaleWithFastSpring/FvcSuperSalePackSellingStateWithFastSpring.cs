namespace Monetization.Packs.SuperSaleWithFastSpring
{
    public enum FvcSuperSalePackSellingStateWithFastSpring
    {
        Initial
    }
}
