/*
 * Top of an activations response: the root object holds a wrapper whose count and activation array
 * are read side by side.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationsRoot
    {
        [JsonPropertyName("activations")]
        public ActivationsContainer Activations { get; set; }
        
    }
    public class ActivationsContainer
    {
        /// <summary>
        /// Taken from the payload as given; nothing here ties it to the length of Activation.
        /// </summary>
        [JsonPropertyName("count")]
        public int Count { get; set; }

        [JsonPropertyName("activation")]
        public List<ActivationDto> Activation { get; set; }
    }
}
