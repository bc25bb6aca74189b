namespace Providers.Entities
{
    /// <summary>
    /// One custom attribute in the Entitlement shape; no field of it is read.
    /// </summary>
    public class CustomAttribute
    {
    }
}
