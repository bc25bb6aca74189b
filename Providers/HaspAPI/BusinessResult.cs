using System.Collections.Generic;
using System.Linq;

namespace Providers.HaspAPI
{
    /// <summary>
    /// Result of a provider call with the messages it gathered; it is a success while no message
    /// is an Error.
    /// </summary>
    public class BusinessResult<T>
    {
        public T Result { get; set; }

        public List<BusinessMessage> Messages { get; } = new List<BusinessMessage>();

        public bool IsSuccess => !Messages.Any(m => m.Status == BusinessStatus.Error);

        /// <summary>
        /// Set when the server could not be reached at all.
        /// </summary>
        public bool IsNetworkFailure { get; set; }

        public void AddMessage(string message, BusinessStatus status)
        {
            Messages.Add(new BusinessMessage { Message = message, Status = status });
        }
    }
}
