namespace Providers.Entities
{
    /// <summary>
    /// Partner linked to an entitlement; no field of it is read.
    /// </summary>
    public class Partner
    {
    }
}
