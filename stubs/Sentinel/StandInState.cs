// Stand-in, not the vendor's code: the state of the local Sentinel licence manager service and of
// the keys it serves, kept in the XML file that the SENTINEL_STANDIN environment variable names.
// Unset, or naming a missing file, it means that no service is installed on this machine.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SafeNet.Sentinel
{
    internal sealed class StandInState
    {
        private readonly string _path;

        private StandInState(string path)
        {
            _path = path;
            Root = XDocument.Load(path).Root;
        }

        /// <summary>
        /// The root element: id and host attributes, license_manager, config and the keys.
        /// </summary>
        public XElement Root { get; }

        public string Id => (string)Root.Attribute("id");

        /// <summary>
        /// The state of the service, or null when no service is installed.
        /// </summary>
        public static StandInState Open()
        {
            string path = Environment.GetEnvironmentVariable("SENTINEL_STANDIN");
            return string.IsNullOrEmpty(path) || !File.Exists(path) ? null : new StandInState(path);
        }

        public void Save()
        {
            Root.Document.Save(_path);
        }

        /// <summary>
        /// The keys a scope such as &lt;haspscope&gt;&lt;hasp id="..."/&gt;&lt;/haspscope&gt; names;
        /// a scope that names no key selects them all.
        /// </summary>
        public XElement[] Keys(string scope)
        {
            string[] ids = XElement.Parse(scope).Elements("hasp").Select(h => (string)h.Attribute("id")).ToArray();
            return Root.Elements("key").Where(k => ids.Length == 0 || ids.Contains((string)k.Attribute("id"))).ToArray();
        }
    }
}
