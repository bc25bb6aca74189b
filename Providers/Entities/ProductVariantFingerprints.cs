/*
 * Wraps the productVariantFingerprint JSON array as a list for one VariantProduct.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ProductVariantFingerprints
    {
        [JsonPropertyName("productVariantFingerprint")]
        public List<ProductVariantFingerprint> ProductVariantFingerprintList { get; set; }
    }
}
