namespace OBTAVEL.IAP
{
    /// <summary>
    /// A product handed to purchase providers and callbacks.
    /// </summary>
    public class ProductProperties
    {
    }
}
