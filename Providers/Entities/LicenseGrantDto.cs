/*
 * Minimal JSON shape for a licence grant that reads only its id.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class LicenseGrantDto
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }
    }
}
