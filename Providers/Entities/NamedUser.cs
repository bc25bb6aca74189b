namespace Providers.Entities
{
    /// <summary>
    /// One named user of a product key; no field of it is read.
    /// </summary>
    public class NamedUser
    {
    }
}
