/*
 * Wrapper whose single licenseKey array deserializes into a list of LicenseKeyDto.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class LicenseKeysContainer
    {
        [JsonPropertyName("licenseKey")]
        public List<LicenseKeyDto> LicenseKey { get; set; }
    }
}
