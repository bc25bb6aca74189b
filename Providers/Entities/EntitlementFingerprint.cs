namespace Providers.Entities
{
    /// <summary>
    /// One fingerprint of an entitlement; no field of it is read.
    /// </summary>
    public class EntitlementFingerprint
    {
    }
}
