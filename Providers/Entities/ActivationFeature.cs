/*
 * Pairs a feature reference with a license key reference string, forming one entry of an
 * activationFeature list.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationFeature
    {
        [JsonPropertyName("feature")]
        public FeatureRef Feature { get; set; }

        [JsonPropertyName("licenseKeyRef")]
        public string LicenseKeyRef { get; set; }
    }
}
