namespace Providers.Entities
{
    /// <summary>
    /// Contact person of an entitlement; no field of it is read.
    /// </summary>
    public class Contact
    {
    }
}
