/*
 * JSON shape of a product key's item, holding a suite with its products alongside a separate
 * product list.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class Item
    {
        [JsonPropertyName("itemSuite")]
        public ItemSuite ItemSuite { get; set; }

        [JsonPropertyName("itemProducts")]
        public ItemProducts ItemProducts { get; set; }
    }
}
