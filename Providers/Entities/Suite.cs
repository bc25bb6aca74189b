namespace Providers.Entities
{
    /// <summary>
    /// Suite of an item; no field of it is read.
    /// </summary>
    public class Suite
    {
    }
}
