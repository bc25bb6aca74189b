/*
 * Holds one activation record as System.Text.Json reads it, mixing typed child objects with raw
 * JsonElement values for the parts left unparsed. All dates stay as strings, so no date format is
 * checked at read time. Nullable numbers and flags keep a missing key distinct from zero or false.
 * Records arrive in this shape inside the Activation list of ActivationsContainer.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace Providers.Entities
{
    public class ActivationDto
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("createdBy")]
        public string CreatedBy { get; set; }

        [JsonPropertyName("creationDate")]
        public string CreationDate { get; set; }

        [JsonPropertyName("lastModifiedBy")]
        public string LastModifiedBy { get; set; }

        [JsonPropertyName("lastModifiedDate")]
        public string LastModifiedDate { get; set; }

        [JsonPropertyName("aId")]
        public string AId { get; set; }

        [JsonPropertyName("externalId")]
        public string ExternalId { get; set; }

        [JsonPropertyName("groupActivationId")]
        public string GroupActivationId { get; set; }

        [JsonPropertyName("activationComments")]
        public string ActivationComments { get; set; }

        /// <summary>
        /// Nullable, so an activation without a quantity reads as null rather than 0.
        /// </summary>
        [JsonPropertyName("activationQuantity")]
        public int? ActivationQuantity { get; set; }

        [JsonPropertyName("timeZoneId")]
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Kept as text like the other dates here; parsing and time zone handling with TimeZoneId
        /// are left to the caller.
        /// </summary>
        [JsonPropertyName("activationDate")]
        public string ActivationDate { get; set; }

        [JsonPropertyName("earliestStartDate")]
        public string EarliestStartDate { get; set; }

        [JsonPropertyName("latestEndDate")]
        public string LatestEndDate { get; set; }

        [JsonPropertyName("sendNotification")]
        public bool? SendNotification { get; set; }

        [JsonPropertyName("activatorEmailId")]
        public string ActivatorEmailId { get; set; }

        [JsonPropertyName("state")]
        public string State { get; set; }

        [JsonPropertyName("limitType")]
        public int? LimitType { get; set; }

        [JsonPropertyName("activatedMaxlimit")]
        public int? ActivatedMaxlimit { get; set; }

        /// <summary>
        /// Reuses the MarketGroup type that Entitlement also uses.
        /// </summary>
        [JsonPropertyName("marketGroup")]
        public MarketGroup MarketGroup { get; set; }

        /// <summary>
        /// A raw JsonElement accepts any JSON shape, so the caller must check ValueKind before
        /// reading it; an absent key leaves it null.
        /// </summary>
        [JsonPropertyName("revocation")]
        public JsonElement? Revocation { get; set; }

        [JsonPropertyName("activatees")]
        public List<Activatee> Activatees { get; set; }

        [JsonPropertyName("activationProductKey")]
        public ActivationProductKeyDto ActivationProductKey { get; set; }

        /// <summary>
        /// Read as raw JSON rather than through the ActivationAttributes wrapper class, so its
        /// shape is not validated here.
        /// </summary>
        [JsonPropertyName("activationAttributes")]
        public JsonElement? ActivationAttributes { get; set; }

        [JsonPropertyName("fingerprint")]
        public string Fingerprint { get; set; }

        [JsonPropertyName("licenseKeys")]
        public LicenseKeysContainer LicenseKeys { get; set; }

        [JsonPropertyName("resultantStates")]
        public ResultantStatesContainer ResultantStates { get; set; }

        /// <summary>
        /// Left as raw JSON for the same reason as Revocation: the structure is interpreted, if at
        /// all, by the caller.
        /// </summary>
        [JsonPropertyName("downloads")]
        public JsonElement? Downloads { get; set; }

        [JsonPropertyName("customAttributes")]
        public CustomAttributesContainer CustomAttributes { get; set; }
        /// <summary>
        /// A reduced entitlement view, not the full Entitlement type, carrying only identifiers,
        /// the revocation flag and custom attributes.
        /// </summary>
        [JsonPropertyName("entitlement")]
        public EntitlementDto Entitlement { get; set; }

        [JsonPropertyName("customer")]
        public CustomerDto Customer { get; set; }

        [JsonPropertyName("enforcement")]
        public EnforcementDto Enforcement { get; set; }

        [JsonPropertyName("licenseGrant")]
        public LicenseGrantDto LicenseGrant { get; set; }
    }
}
