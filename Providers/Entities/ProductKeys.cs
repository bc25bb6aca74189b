/*
 * Top JSON container holding a total registered quantity alongside the list of ProductKey records.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ProductKeys
    {
        /// <summary>
        /// Non-nullable, so this reads as 0 when the field is absent.
        /// </summary>
        [JsonPropertyName("totalRegisteredQuantity")]
        public int TotalRegisteredQuantity { get; set; }

        [JsonPropertyName("productKey")]
        public List<ProductKey> ProductKeyList { get; set; }
    }
}
