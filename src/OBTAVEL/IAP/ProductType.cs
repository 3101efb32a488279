/*
 * Purchase kinds for products, plus the callback type that receives a ProductProperties.
 */
namespace OBTAVEL.IAP
{
    [System.Serializable]
    public enum ProductType : int
    {
        Consumable = 0,
        NonConsumable = 1,
        Subscription = 2
    }

    public delegate void PurchaseCallback(ProductProperties prop);
}
