/*
 * Wraps the activation features listed under the JSON key "activationFeature"; ActivationProduct
 * uses it.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ActivationFeaturesContainer
    {
        [JsonPropertyName("activationFeature")]
        public List<ActivationFeature> ActivationFeature { get; set; }
    }
}
