using System;
using System.IO;
using Xunit;

namespace Providers.Tests
{
    /// <summary>
    /// Tests that set SENTINEL_STANDIN, which is process-wide, run one after another.
    /// </summary>
    [CollectionDefinition(Name)]
    public class SentinelCollection
    {
        public const string Name = "Sentinel stand-in";
    }

    /// <summary>
    /// A state file of the Sentinel stand-in that the test writes; Use points SENTINEL_STANDIN at it.
    /// </summary>
    public sealed class SentinelState : IDisposable
    {
        public SentinelState(string id, string content)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(Path, $"<sentinel id=\"{id}\" host=\"HOST-{id}\">{content}</sentinel>");
            Use();
        }

        public string Path { get; }

        public void Use() => Environment.SetEnvironmentVariable("SENTINEL_STANDIN", Path);

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SENTINEL_STANDIN", null);
            File.Delete(Path);
        }
    }
}
