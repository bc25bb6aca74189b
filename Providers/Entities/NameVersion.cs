namespace Providers.Entities
{
    /// <summary>
    /// Name and version of a product, feature or variant; no field of it is read.
    /// </summary>
    public class NameVersion
    {
    }
}
