namespace Providers.Entities
{
    /// <summary>
    /// Market group of an entitlement or activation; no field of it is read.
    /// </summary>
    public class MarketGroup
    {
    }
}
