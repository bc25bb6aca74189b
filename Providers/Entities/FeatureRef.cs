/*
 * Same JSON layout as Feature, field for field, used where a feature is referenced.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class FeatureRef
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Nullable int, so a missing identifier reads as null rather than 0.
        /// </summary>
        [JsonPropertyName("identifier")]
        public int? Identifier { get; set; }

        [JsonPropertyName("nameVersion")]
        public NameVersion NameVersion { get; set; }
    }
}
