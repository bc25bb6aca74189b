namespace Providers.Entities
{
    /// <summary>
    /// Licensing enforcement of an activation; no field of it is read.
    /// </summary>
    public class EnforcementDto
    {
    }
}
