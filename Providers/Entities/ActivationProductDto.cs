/*
 * Product part of an activation record. The variant is a plain string, and activationFeatures
 * stays raw JSON for the caller to interpret.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationProductDto
    {
        [JsonPropertyName("product")]
        public Product Product { get; set; }

        [JsonPropertyName("variantIdentifier")]
        public string VariantIdentifier { get; set; }

        [JsonPropertyName("activationFeatures")]
        public JsonElement? ActivationFeatures { get; set; }
    }
}
