/*
 * Links an activation to its product key through item and key identifiers, and carries the nested
 * activation item that holds the activated product.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationProductKeyDto
    {
        [JsonPropertyName("itemId")]
        public string ItemId { get; set; }

        [JsonPropertyName("pkId")]
        public string PkId { get; set; }

        [JsonPropertyName("itemExternalId")]
        public string ItemExternalId { get; set; }

        [JsonPropertyName("activationItem")]
        public ActivationItemDto ActivationItem { get; set; }
    }
}
