/*
 * Pairs a feature's licence model with its attributes, as read from JSON.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ItemFeatureLicenseModel
    {
        [JsonPropertyName("licenseModel")]
        public LicenseModel LicenseModel { get; set; }

        [JsonPropertyName("attributes")]
        public Attributes Attributes { get; set; }
    }
}
