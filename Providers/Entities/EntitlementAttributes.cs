/*
 * Two list wrappers, each mapping an object whose single key holds an array: common license
 * attributes, and the entitlement attributes that Entitlement uses.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class CommonLicenseAttributes
    {
        [JsonPropertyName("commonLicenseAttribute")]
        public List<CommonLicenseAttribute> CommonLicenseAttributeList { get; set; }
    }

    public class EntitlementAttributes
    {
        [JsonPropertyName("entitlementAttribute")]
        public List<EntitlementAttribute> EntitlementAttributeList { get; set; }
    }
    
}
