namespace Providers.HaspAPI
{
    /// <summary>
    /// One message of a BusinessResult.
    /// </summary>
    public class BusinessMessage
    {
        public string Message { get; set; }

        public BusinessStatus Status { get; set; }
    }
}
