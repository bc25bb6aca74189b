/*
 * Wraps the itemProduct JSON array as a list of ItemProduct entries.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ItemProducts
    {
        [JsonPropertyName("itemProduct")]
        public List<ItemProduct> ItemProductList { get; set; }
    }
}
