namespace Providers.Entities
{
    /// <summary>
    /// One activation attribute of a product key or variant; no field of it is read.
    /// </summary>
    public class ActivationAttribute
    {
    }
}
