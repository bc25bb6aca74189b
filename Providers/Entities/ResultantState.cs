/*
 * One key's resultant state, read from JSON as a text value plus a text reference.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ResultantState
    {
        [JsonPropertyName("keyResultantState")]
        public string KeyResultantState { get; set; }

        [JsonPropertyName("keyResultantStateRef")]
        public string KeyResultantStateRef { get; set; }
    }
}
