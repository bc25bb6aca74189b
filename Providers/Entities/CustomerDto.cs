namespace Providers.Entities
{
    /// <summary>
    /// Customer of an activation; no field of it is read.
    /// </summary>
    public class CustomerDto
    {
    }
}
