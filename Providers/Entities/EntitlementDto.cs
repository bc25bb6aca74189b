/*
 * Reduced entitlement view nested inside ActivationDto, holding identifiers and custom attributes.
 * revocationAllowed is nullable, so an absent key stays null instead of false.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class EntitlementDto
    {
        [JsonPropertyName("eId")]
        public string EId { get; set; }

        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("revocationAllowed")]
        public bool? RevocationAllowed { get; set; }

        [JsonPropertyName("customAttributes")]
        public CustomAttributesContainer CustomAttributes { get; set; }
    }
}
