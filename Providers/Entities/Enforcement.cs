namespace Providers.Entities
{
    /// <summary>
    /// Licensing enforcement of a product key; no field of it is read.
    /// </summary>
    public class Enforcement
    {
    }
}
