/*
 * One entry of the entitlementPartner list, wrapping a single partner.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class EntitlementPartner
    {
        [JsonPropertyName("partner")]
        public Partner Partner { get; set; }
    }
}
