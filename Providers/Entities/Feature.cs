/*
 * JSON shape for a feature: its ids, an optional numeric identifier and a nested NameVersion, each
 * mapped by JsonPropertyName.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class Feature
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Nullable, so a missing identifier deserializes to null instead of 0.
        /// </summary>
        [JsonPropertyName("identifier")]
        public int? Identifier { get; set; }

        [JsonPropertyName("nameVersion")]
        public NameVersion NameVersion { get; set; }
    }
}
