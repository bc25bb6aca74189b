/*
 * Holds the Attributes wrapper for a list of license model attributes, and the single entitlement
 * attribute: a name and value pair with group names and flags.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class Attributes
    {
        [JsonPropertyName("attribute")]
        public List<LicenseModelAttribute> AttributeList { get; set; }
    }

    public class EntitlementAttribute
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("value")]
        public string Value { get; set; }

        /// <summary>
        /// Only carried as a flag here; nothing in this type encodes or decodes Value.
        /// </summary>
        [JsonPropertyName("encodeToBase64")]
        public bool EncodeToBase64 { get; set; }

        [JsonPropertyName("isSANL")]
        public bool IsSANL { get; set; }

        [JsonPropertyName("groupName")]
        public string GroupName { get; set; }

        [JsonPropertyName("subGroupName")]
        public string SubGroupName { get; set; }
    }
}
