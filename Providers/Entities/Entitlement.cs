/*
 * Holds a full entitlement record as read by System.Text.Json, nesting expiry, customer, contact,
 * partners, fingerprints, product keys and attributes as typed objects. Most lists arrive as an
 * object whose single key holds the array, which is why each list has its own wrapper class. Flags
 * and counts here are non-nullable, so a missing key reads as false or zero. This differs from the
 * nullable fields in EntitlementDto and ActivationDto.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class Entitlement
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        [JsonPropertyName("createdBy")]
        public string CreatedBy { get; set; }

        [JsonPropertyName("creationDate")]
        public string CreationDate { get; set; }

        [JsonPropertyName("lastModifiedBy")]
        public string LastModifiedBy { get; set; }

        [JsonPropertyName("lastModifiedDate")]
        public string LastModifiedDate { get; set; }

        [JsonPropertyName("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Non-nullable: an absent key gives false, which cannot be told apart from an explicit
        /// false.
        /// </summary>
        [JsonPropertyName("entitlementAsWhole")]
        public bool EntitlementAsWhole { get; set; }

        [JsonPropertyName("eId")]
        public string EId { get; set; }

        /// <summary>
        /// Kept as text with no parsing, like the other dates in this type.
        /// </summary>
        [JsonPropertyName("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// Null when the key is absent; otherwise holds the end of the entitlement as a flag, an
        /// end date string or a day count.
        /// </summary>
        [JsonPropertyName("expiry")]
        public Expiry Expiry { get; set; }

        [JsonPropertyName("marketGroup")]
        public MarketGroup MarketGroup { get; set; }

        /// <summary>
        /// Uses the full Customer type, whereas ActivationDto uses CustomerDto.
        /// </summary>
        [JsonPropertyName("customer")]
        public Customer Customer { get; set; }

        [JsonPropertyName("contact")]
        public Contact Contact { get; set; }

        [JsonPropertyName("entitlementPartners")]
        public EntitlementPartners EntitlementPartners { get; set; }

        [JsonPropertyName("userRegistration")]
        public string UserRegistration { get; set; }

        [JsonPropertyName("refId1")]
        public string RefId1 { get; set; }

        [JsonPropertyName("refId2")]
        public string RefId2 { get; set; }

        [JsonPropertyName("activationAllowed")]
        public bool ActivationAllowed { get; set; }

        /// <summary>
        /// A string companion to ActivationAllowed; this type does not enforce any rule between the
        /// two.
        /// </summary>
        [JsonPropertyName("allowActivationBy")]
        public string AllowActivationBy { get; set; }

        [JsonPropertyName("revocationAllowed")]
        public bool RevocationAllowed { get; set; }

        [JsonPropertyName("state")]
        public string State { get; set; }

        [JsonPropertyName("sendNotification")]
        public bool SendNotification { get; set; }

        [JsonPropertyName("ccEmail")]
        public string CcEmail { get; set; }

        [JsonPropertyName("isTest")]
        public bool IsTest { get; set; }

        [JsonPropertyName("customAttributes")]
        public CustomAttributes CustomAttributes { get; set; }

        /// <summary>
        /// A plain int, so a JSON number outside int range makes deserialization throw instead of
        /// truncating.
        /// </summary>
        [JsonPropertyName("totalRegisteredQuantity")]
        public int TotalRegisteredQuantity { get; set; }

        [JsonPropertyName("entitlementFingerprints")]
        public EntitlementFingerprints EntitlementFingerprints { get; set; }

        /// <summary>
        /// Null when the payload has no productKeys object.
        /// </summary>
        [JsonPropertyName("productKeys")]
        public ProductKeys ProductKeys { get; set; }

        [JsonPropertyName("entitlementAttributes")]
        public EntitlementAttributes EntitlementAttributes { get; set; }
    }

}
