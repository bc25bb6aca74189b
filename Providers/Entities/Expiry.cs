/*
 * Holds the end of an entitlement: a neverExpires flag, an end date kept as text, and an optional
 * day count that is null when absent.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class Expiry
    {
        [JsonPropertyName("neverExpires")]
        public bool NeverExpires { get; set; }

        [JsonPropertyName("endDate")]
        public string EndDate { get; set; }

        [JsonPropertyName("expiryInDays")]
        public int? ExpiryInDays { get; set; }
    }
}
