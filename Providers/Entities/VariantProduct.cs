/*
 * JSON shape of one variant of a product key. It repeats many ProductKey settings at variant
 * level: activation method, quantity limits, licence and activation attributes, and the LDK
 * extension. It adds fingerprints of its own, and any nested object absent from the JSON stays
 * null.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class VariantProduct
    {
        [JsonPropertyName("variantId")]
        public string VariantId { get; set; }

        [JsonPropertyName("nameVersion")]
        public NameVersion NameVersion { get; set; }

        [JsonPropertyName("identifier")]
        public string Identifier { get; set; }

        [JsonPropertyName("activationMethod")]
        public string ActivationMethod { get; set; }

        /// <summary>
        /// These limit fields are non-nullable ints. An absent field reads as 0, and a JSON null
        /// makes deserialization throw.
        /// </summary>
        [JsonPropertyName("fixedQuantity")]
        public int FixedQuantity { get; set; }

        [JsonPropertyName("limitType")]
        public int LimitType { get; set; }

        [JsonPropertyName("maxLimit")]
        public int MaxLimit { get; set; }

        /// <summary>
        /// Kept as a raw string, and no structure is parsed from it here.
        /// </summary>
        [JsonPropertyName("variantInfo")]
        public string VariantInfo { get; set; }

        [JsonPropertyName("commonLicenseAttributes")]
        public CommonLicenseAttributes CommonLicenseAttributes { get; set; }

        [JsonPropertyName("extnLDK")]
        public ExtnLDK ExtnLDK { get; set; }

        [JsonPropertyName("activationAttributes")]
        public ActivationAttributes ActivationAttributes { get; set; }

        [JsonPropertyName("productVariantFingerprints")]
        public ProductVariantFingerprints ProductVariantFingerprints { get; set; }
    }
}
