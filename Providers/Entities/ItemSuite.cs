/*
 * Suite entry of an item, which bundles the suite with the products it contains.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ItemSuite
    {
        [JsonPropertyName("suite")]
        public Suite Suite { get; set; }

        [JsonPropertyName("itemProducts")]
        public ItemProducts ItemProducts { get; set; }
    }
}
