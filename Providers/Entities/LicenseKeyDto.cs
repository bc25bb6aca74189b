using System.Text.Json.Serialization;

namespace Providers.Entities
{
    /// <summary>
    /// One licence key issued by an activation; Key holds the V2C to apply on the machine.
    /// </summary>
    public class LicenseKeyDto
    {
        [JsonPropertyName("key")]
        public string Key { get; set; }
    }
}
