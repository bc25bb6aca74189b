using System.Text.Json.Serialization;

namespace Providers.Entities
{
    /// <summary>
    /// One feature of an item product; ItemProductFeaturesConverter knows a bare one by its
    /// "feature" or "featureMultiplier" key.
    /// </summary>
    public class ItemProductFeature
    {
        [JsonPropertyName("feature")]
        public Feature Feature { get; set; }
    }
}
