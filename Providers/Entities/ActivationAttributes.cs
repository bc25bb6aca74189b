/*
 * Wraps the JSON array found under "activationAttribute" as a list, which stays null when the key
 * is absent.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationAttributes
    {
        [JsonPropertyName("activationAttribute")]
        public List<ActivationAttribute> ActivationAttributeList { get; set; }
    }
}
