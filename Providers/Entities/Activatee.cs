/*
 * Maps one activatee entry of the JSON payload. Both flags are nullable, so a missing key reads as
 * null and stays distinct from false.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class Activatee
    {
        [JsonPropertyName("activateeEmailId")]
        public string ActivateeEmailId { get; set; }
        [JsonPropertyName("activateeExternalId")]
        public string ActivateeExternalId { get; set; }
        [JsonPropertyName("isDefault")]
        public bool? IsDefault { get; set; }
        [JsonPropertyName("addIfNotAvailable")]
        public bool? AddIfNotAvailable { get; set; }
    }
}
