/*
 * Wrapper that deserializes the resultantState JSON array into ResultantState entries.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ResultantStatesContainer
    {
        [JsonPropertyName("resultantState")]
        public List<ResultantState> ResultantState { get; set; }
    }
}
