/*
 * Wraps the namedUser JSON array as a list of NamedUser entries.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class NamedUsers
    {
        [JsonPropertyName("namedUser")]
        public List<NamedUser> NamedUserList { get; set; }
    }
}
