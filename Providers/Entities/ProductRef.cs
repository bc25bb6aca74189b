/*
 * Reference JSON shape with the same fields as FeatureRef, but pointing at a product.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ProductRef
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// A string here, whereas Product.Identifier is object and the feature identifiers are
        /// int?.
        /// </summary>
        [JsonPropertyName("identifier")]
        public string Identifier { get; set; }

        [JsonPropertyName("nameVersion")]
        public NameVersion NameVersion { get; set; }
    }
}
