/*
 * Describes an activated product with typed parts throughout. The variant and features are parsed
 * objects, unlike the string and raw JSON in ActivationProductDto.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationProduct
    {
        [JsonPropertyName("product")]
        public ProductRef Product { get; set; }
        [JsonPropertyName("variantIdentifier")]
        public VariantIdentifier VariantIdentifier { get; set; }

        [JsonPropertyName("activationFeatures")]
        public ActivationFeaturesContainer ActivationFeatures { get; set; }
    }
}
