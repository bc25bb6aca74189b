namespace Providers.Entities
{
    /// <summary>
    /// Customer of an entitlement; no field of it is read.
    /// </summary>
    public class Customer
    {
    }
}
