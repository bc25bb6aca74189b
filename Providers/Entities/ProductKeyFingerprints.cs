/*
 * Wraps the productKeyFingerprint JSON array as a list for one product key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ProductKeyFingerprints
    {
        [JsonPropertyName("productKeyFingerprint")]
        public List<ProductKeyFingerprint> ProductKeyFingerprintList { get; set; }
    }
}
