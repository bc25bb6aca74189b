/*
 * JSON shape of a product as it is nested in ItemProduct: its ids, its type and a NameVersion.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class Product
    {
        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Typed as object, unlike ProductRef's string Identifier, so a JSON value of any type
        /// binds here.
        /// </summary>
        [JsonPropertyName("identifier")]
        public object Identifier { get; set; }

        [JsonPropertyName("productType")]
        public string ProductType { get; set; }

        [JsonPropertyName("nameVersion")]
        public NameVersion NameVersion { get; set; }
    }
}
