using System.Text.Json.Serialization;
using System.Text.Json;
using System.Collections.Generic;
using Providers.HaspAPI.Xml;

namespace Providers.Entities
{
    /// <summary>
    /// The attribute makes every deserialization of this type go through the custom converter,
    /// which accepts single or array input.
    /// The class-level converter replaces the default property mapping for reading and writing.
    /// </summary>
    [JsonConverter(typeof(ItemProductFeaturesConverter))]
    public class ItemProductFeatures
    {
        [JsonPropertyName("itemProductFeature")]
        public List<ItemProductFeature> ItemProductFeatureList { get; set; }
    }
}
