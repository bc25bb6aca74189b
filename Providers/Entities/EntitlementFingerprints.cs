/*
 * Wraps the entitlementFingerprint array of an Entitlement as a list of EntitlementFingerprint
 * entries.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class EntitlementFingerprints
    {
        [JsonPropertyName("entitlementFingerprint")]
        public List<EntitlementFingerprint> EntitlementFingerprintList { get; set; }
    }
}
