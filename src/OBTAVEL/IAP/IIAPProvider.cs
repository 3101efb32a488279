/*
 * Purchase provider contract: a byte priority plus preparation hooks for buying a product and
 * restoring products.
 */
namespace OBTAVEL.IAP
{
    public interface IIAPProvider
    {
        byte priority { get; }
        void OnPreparationPurchase(ProductProperties prop);
        void OnPreparationProductsRestore();
    }
}
