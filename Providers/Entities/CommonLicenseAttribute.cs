namespace Providers.Entities
{
    /// <summary>
    /// One common licence attribute of a product key or variant; no field of it is read.
    /// </summary>
    public class CommonLicenseAttribute
    {
    }
}
