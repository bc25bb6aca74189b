/*
 * JSON shape for the LDK extension block that both ProductKey and VariantProduct carry.
 * System.Text.Json binds each property through its JsonPropertyName attribute, and any member
 * absent from the JSON stays null.
 */
using System.Text.Json.Serialization;

namespace Providers.Entities
{
    public class ExtnLDK
    {
        [JsonPropertyName("lockingType")]
        public string LockingType { get; set; }

        [JsonPropertyName("rehostState")]
        public string RehostState { get; set; }

        /// <summary>
        /// Held as a string like the other flag-like values here, so a bare JSON true or false
        /// token would not bind to it.
        /// </summary>
        [JsonPropertyName("isNotLockedToDevice")]
        public string IsNotLockedToDevice { get; set; }

        [JsonPropertyName("upgradeToDriverless")]
        public string UpgradeToDriverless { get; set; }

        [JsonPropertyName("vclock")]
        public string Vclock { get; set; }

        /// <summary>
        /// Nests the memory file list. It is null when the JSON omits the object.
        /// </summary>
        [JsonPropertyName("prdMemoryReferences")]
        public PrdMemoryReferences PrdMemoryReferences { get; set; }

        [JsonPropertyName("C2V")]
        public string C2V { get; set; }

        /// <summary>
        /// Nullable so that an absent JSON value stays null rather than reading as false.
        /// </summary>
        [JsonPropertyName("removeLicensesBeforeUpdates")]
        public bool? RemoveLicensesBeforeUpdates { get; set;}

        [JsonPropertyName("keyId")]
        public string KeyId { get; set; }

        [JsonPropertyName("produceAndPush")]
        public bool? ProduceAndPush { get; set; }
    }
}
