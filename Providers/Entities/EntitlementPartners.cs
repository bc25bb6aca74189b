/*
 * Wraps the entitlementPartner array that Entitlement reads under its entitlementPartners key.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class EntitlementPartners
    {
        [JsonPropertyName("entitlementPartner")]
        public List<EntitlementPartner> EntitlementPartnerList { get; set; }
    }
}
