/*
 * Wraps the activation product nested under an activation product key's activationItem object.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationItemDto
    {
        [JsonPropertyName("activationProduct")]
        public ActivationProductDto ActivationProduct { get; set; }
    }
}
