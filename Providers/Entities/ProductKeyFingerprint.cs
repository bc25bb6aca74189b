namespace Providers.Entities
{
    /// <summary>
    /// One fingerprint of a product key; no field of it is read.
    /// </summary>
    public class ProductKeyFingerprint
    {
    }
}
