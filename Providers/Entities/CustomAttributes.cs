/*
 * Wraps the customAttribute array of an Entitlement as a list of CustomAttribute entries.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class CustomAttributes
    {
        [JsonPropertyName("customAttribute")]
        public List<CustomAttribute> CustomAttributeList { get; set; }
    }
}
