/*
 * Uses the same customAttribute key as CustomAttributes but holds CustomAttributeDto entries;
 * ActivationDto and EntitlementDto use it.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class CustomAttributesContainer
    {
        [JsonPropertyName("customAttribute")]
        public List<CustomAttributeDto> CustomAttribute { get; set; }
    }
}
