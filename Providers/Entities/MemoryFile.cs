/*
 * JSON shape of one memory file in a key's memory references. It describes the file's name, text,
 * type, size and placement within a segment.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class MemoryFile
    {
        [JsonPropertyName("fileName")]
        public string FileName { get; set; }

        [JsonPropertyName("text")]
        public string Text { get; set; }

        /// <summary>
        /// Typed as object, so System.Text.Json keeps any non-null value here as a JsonElement
        /// rather than converting it.
        /// </summary>
        [JsonPropertyName("fileId")]
        public object FileId { get; set; }

        [JsonPropertyName("fileType")]
        public string FileType { get; set; }

        [JsonPropertyName("fileSize")]
        public string FileSize { get; set; }

        [JsonPropertyName("segmentName")]
        public string SegmentName { get; set; }

        /// <summary>
        /// Size, offset and file size are kept as text, so code that needs numbers must parse them.
        /// </summary>
        [JsonPropertyName("size")]
        public string Size { get; set; }

        [JsonPropertyName("offset")]
        public string Offset { get; set; }

        [JsonPropertyName("applyMemory")]
        public string ApplyMemory { get; set; }
    }
}
