namespace Providers.Entities
{
    /// <summary>
    /// One custom attribute in the DTO shapes; no field of it is read.
    /// </summary>
    public class CustomAttributeDto
    {
    }
}
