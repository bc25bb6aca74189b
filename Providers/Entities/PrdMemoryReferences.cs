/*
 * Wraps the memoryFile JSON array into the list of MemoryFile entries that ExtnLDK references.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class PrdMemoryReferences
    {
        [JsonPropertyName("memoryFile")]
        public List<MemoryFile> MemoryFileList { get; set; }
    }
}
