namespace Providers.Entities
{
    /// <summary>
    /// Licence model of an item feature; no field of it is read.
    /// </summary>
    public class LicenseModel
    {
    }
}
