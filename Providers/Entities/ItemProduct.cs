/*
 * One product entry in an item, together with the features attached to it.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ItemProduct
    {
        [JsonPropertyName("product")]
        public Product Product {  get; set; }

        [JsonPropertyName("itemProductFeatures")]
        public ItemProductFeatures ItemProductFeatures { get; set; }
    }
}
