namespace Providers.Entities
{
    /// <summary>
    /// Variant of an activation product; no field of it is read.
    /// </summary>
    public class VariantIdentifier
    {
    }
}
