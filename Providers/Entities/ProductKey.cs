/*
 * Top-level JSON record for one product key, the unit that ProductKeys lists. It ties dates,
 * expiry, enforcement, quantities and activation settings to the item it grants, which is a suite
 * and its products. It also carries LDK extension data, fingerprints, named users and variant
 * products. System.Text.Json binds each property by its JsonPropertyName, and nested objects that
 * are absent from the JSON stay null.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ProductKey
    {
        [JsonPropertyName("pkId")]
        public string PkId { get; set; }

        /// <summary>
        /// Dates are kept as raw strings, so no date format is checked at load. They must be parsed
        /// before they are compared.
        /// </summary>
        [JsonPropertyName("startDate")]
        public string StartDate { get; set; }

        [JsonPropertyName("creationDate")]
        public string CreationDate { get; set; }

        [JsonPropertyName("lastModifiedDate")]
        public string LastModifiedDate { get; set; }

        [JsonPropertyName("expiry")]
        public Expiry Expiry { get; set; }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        [JsonPropertyName("enforcement")]
        public Enforcement Enforcement { get; set; }

        /// <summary>
        /// The quantity and limit fields are non-nullable ints. A missing JSON field reads as 0 and
        /// cannot be told apart from an explicit zero, and a JSON null here makes deserialization
        /// throw.
        /// </summary>
        [JsonPropertyName("totalQuantity")]
        public int TotalQuantity { get; set; }

        [JsonPropertyName("availableQuantity")]
        public int AvailableQuantity { get; set; }

        [JsonPropertyName("splittedQuantity")]
        public int SplittedQuantity { get; set; }

        [JsonPropertyName("activationMethod")]
        public string ActivationMethod { get; set; }

        [JsonPropertyName("fixedQuantity")]
        public int FixedQuantity { get; set; }

        [JsonPropertyName("limitType")]
        public int LimitType { get; set; }

        [JsonPropertyName("maxLimit")]
        public int MaxLimit { get; set; }

        /// <summary>
        /// Same ExtnLDK shape that VariantProduct uses, holding this key's locking and C2V data.
        /// </summary>
        [JsonPropertyName("extnLDK")]
        public ExtnLDK ExtnLDK { get; set; }

        [JsonPropertyName("state")]
        public string State { get; set; }

        [JsonPropertyName("productKeyFingerprints")]
        public ProductKeyFingerprints ProductKeyFingerprints { get; set; }

        [JsonPropertyName("item")]
        public Item Item { get; set; }

        [JsonPropertyName("commonLicenseAttributes")]
        public CommonLicenseAttributes CommonLicenseAttributes { get; set; }

        [JsonPropertyName("namedUsers")]
        public NamedUsers NamedUsers { get; set; }

        [JsonPropertyName("activationAttributes")]
        public ActivationAttributes ActivationAttributes { get; set; }

        [JsonPropertyName("variantProducts")]
        public VariantProducts VariantProducts { get; set; }

        [JsonPropertyName("customAttributes")]
        public CustomAttributes CustomAttributes { get; set; }
    }
}
