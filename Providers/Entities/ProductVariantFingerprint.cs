namespace Providers.Entities
{
    /// <summary>
    /// One fingerprint of a product variant; no field of it is read.
    /// </summary>
    public class ProductVariantFingerprint
    {
    }
}
