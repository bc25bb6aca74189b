namespace Providers.Entities
{
    /// <summary>
    /// One attribute of a licence model; no field of it is read.
    /// </summary>
    public class LicenseModelAttribute
    {
    }
}
