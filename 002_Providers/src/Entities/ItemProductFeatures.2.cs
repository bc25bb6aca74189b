using Providers.HaspAPI.Xml;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    /// <summary>
    /// The class-level converter replaces the default property mapping for reading and writing.
    /// </summary>
    [JsonConverter(typeof(ItemProductFeaturesConverter))]
    public class ItemProductFeatures
    {
        [JsonPropertyName("itemProductFeature")]
        public List<ItemProductFeature> ItemProductFeatureList { get; set; }
    }
}
