/*
 * Runs local diagnostics on the licence runtime and the network. It reads or writes the license
 * manager configuration through its admin interface on localhost port 1947, checks for the vendor
 * library file on disk, and probes whether a TCP server can be reached. Each admin call creates a
 * fresh AdminApi, connects, sends an XML request and, on success, parses the XML reply with
 * XNode.ReadFrom. Failures come back as an out error string or a BusinessResult message rather
 * than an exception. The EMS address read once at type load is used both when the URL is written
 * and when it is checked.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Linq;
using Providers.Localization;

namespace Providers.HaspAPI
{
    public class DiagnosticProvider: IDiagnosticProvider
    {
        /// <summary>
        /// Read once at type initialization. A missing key gives null, which concatenates as an
        /// empty string in the config XML and matches no emsurl value in CheckEMSUrl.
        /// </summary>
        private static readonly string addressEMS = ConfigurationManager.AppSettings["EMSUrl"];

        /// <summary>
        /// Upper bound on how long CheckPortOpen blocks on the connect task before it reports a
        /// timeout.
        /// </summary>
        private const int PortCheckTimeoutSeconds = 10;

        /// <summary>
        /// Add adress of EMS to the license manager
        /// </summary>
        /// <param name="error"></param>
        public void AddSolnerexAdressToEMS(out string error)
        {
            // Starts empty, so a successful call leaves error empty; an empty error string is the
            // success signal for this void method.
            error = string.Empty;
            try
            {
                SafeNet.Sentinel.AdminStatus retval;
                string outputXML = "";

                SafeNet.Sentinel.AdminApi adminApi = new SafeNet.Sentinel.AdminApi("localhost", 1947, "");

                retval = adminApi.connect();

                // The address is concatenated without escaping, so it must contain no XML special
                // characters, or adminSet receives malformed XML.
                string configXML = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><config>" +
                    "  <emsurl>" + addressEMS + "</emsurl> " +
                    " <writeconfig /> " +
                    "</config>";


                // This status replaces the one from connect, so only adminSet's status decides
                // whether an error is reported.
                retval = adminApi.adminSet(configXML, ref outputXML);

                if (retval != SafeNet.Sentinel.AdminStatus.StatusOk)
                {
                    error = $"{retval} : {outputXML}";
                }
            }
            catch (Exception e)
            {
                // Any exception is turned into error text, and the inner exception is rendered
                // through its ToString.
                error = $"{e.Message} : {e.InnerException}";
            }
        }
        /// <summary>
        /// Check if solnerex ems url is present
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool CheckEMSUrl(out string error)
        {
            error = string.Empty;
            try
            {
                SafeNet.Sentinel.AdminStatus retval;
                string outputXML = "";


                SafeNet.Sentinel.AdminApi adminApi = new SafeNet.Sentinel.AdminApi("localhost", 1947, "");

                retval = adminApi.connect();

                string scopeXML = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" + "<haspscope/>";
                // Requests every element of the config section; only the emsurl children of the
                // reply are examined below.
                string configXML = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" + "<admin><config>  <element name=\"*\" /> </config></admin>";

                retval = adminApi.adminGet(scopeXML, configXML, ref outputXML);

                if (retval != SafeNet.Sentinel.AdminStatus.StatusOk)
                {
                    error = $"{retval} : {outputXML}";
                    return false;
                }
                else
                {
                    // MoveToContent skips the XML declaration and stops on the root element, and
                    // ReadFrom then loads that root with its subtree.
                    using (XmlTextReader reader = new XmlTextReader(new StringReader(outputXML)))
                    {
                        reader.MoveToContent();
                        XElement element = XNode.ReadFrom(reader) as XElement;
                        XElement config = element.Element("config");
                        // The configuration can hold several EMS URLs. The loop returns true on
                        // the first one that equals the configured address exactly, which is
                        // case-sensitive and untrimmed.
                        foreach (XElement emsurl in config.Elements("emsurl"))
                        {
                            if (emsurl.Value == addressEMS)
                            {
                                return true;
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                error = $"{e.Message} : {e.InnerException}";
                return false;
            }

            // Reached only when the reply parsed but no emsurl matched, so this message means the
            // address is absent, not that the manager is unreachable.
            error = LocalizationProvider.Get("CannotFindSolnerexAdressInEmsUrl");
            return false;
        }
        /// <summary>
        /// Check if Sentinel keys drivers are installed
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool HaspvlibIsInstalled(out string error, out string version)
        {
            error = string.Empty;
            version = string.Empty;
            try
            {
                // The fixed directory and code mean that only this one file is checked, named
                // haspvlib_ followed by the code with a .dll extension.
                var haspDirectory = @"C:\Program Files (x86)\Common Files\Aladdin Shared\HASP";
                var vendorCode = "76299";
                var targetFilePath = Path.Combine(haspDirectory, "haspvlib_" + vendorCode + ".dll");
                if (File.Exists(targetFilePath))
                {
                    FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(targetFilePath);
                    // For example, a file version of 8.21.1234.5 gives "8.21 build 1234"; the
                    // private part is dropped.
                    version = $"{myFileVersionInfo.FileMajorPart}.{myFileVersionInfo.FileMinorPart} build {myFileVersionInfo.FileBuildPart}";
                    return true;
                }
                else
                {
                    error = LocalizationProvider.Get("HaspvlibNotInstalled");
                    return false;
                }
            }
            catch (Exception e)
            {
                // The null-coalescing keeps error non-null; version stays empty and execution
                // falls through to return false.
                error = e.Message??"";
            }

            return false;
        }
        /// <summary>
        /// Retrieves the version of the license manager. Returns -1 if license manager not installed,
        /// otherwise returns the Runtime Package version
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public string GetLDKVersion(out string error)
        {
            error = string.Empty;
            string version = string.Empty;
            try
            {
                SafeNet.Sentinel.AdminStatus retval;
                string outputXML = "";

                SafeNet.Sentinel.AdminApi adminApi = new SafeNet.Sentinel.AdminApi("localhost", 1947, "");

                retval = adminApi.connect();

                string scopeXML = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" + "<haspscope/>";
                // Asks for the license_manager section, whose driver_info children are scanned for
                // the runtime package entry.
                string configXML = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" + "<admin><license_manager>  <element name=\"*\" /> </license_manager></admin>";

                retval = adminApi.adminGet(scopeXML, configXML, ref outputXML);

                if (retval != SafeNet.Sentinel.AdminStatus.StatusOk)
                {
                    // Every status other than OK returns the string "-1", and only a missing
                    // license manager gets a localized message.
                    if (retval == SafeNet.Sentinel.AdminStatus.LmNotFound)
                    {
                        error = LocalizationProvider.Get("LMNotFound");
                    }
                    else
                    {
                        error = $"{retval} : {outputXML}";
                    }
                   return "-1";
                }
                else
                {
                    using (XmlTextReader reader = new XmlTextReader(new StringReader(outputXML)))
                    {
                        reader.MoveToContent();
                        XElement element = XNode.ReadFrom(reader) as XElement;
                        var driverInfo = element.Element("license_manager").Elements("driver_info");
                        // A parameterless Version is 0.0, so a reply with no Run-time Package
                        // entry returns "0.0".
                        Version versionCompare = new Version();
                        foreach (XElement info in driverInfo)
                        {
                            if (info.Element("name").Value == "Run-time Package")
                            {
                                // Keeps the highest version found: entries 8.21 and 9.12 give
                                // 9.12. Malformed version text throws and is caught below.
                                Version versionCurrent = new Version(info.Element("version").Value);
                                if(versionCurrent > versionCompare)
                                {
                                    versionCompare= versionCurrent;
                                }
                            }
                        }
                        return versionCompare.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                error = $"{e.Message} : {e.InnerException}";
                // This gives three outcomes: a version string on success, "-1" on an admin error
                // status, and null on any exception.
                return null;
            }
        }
        /// <summary>
        /// Check if server network is up and running
        /// </summary>
        /// <returns></returns>
        public BusinessResult<bool> CheckPortOpen(string adress, int port)
        {
            BusinessResult<bool> res = new BusinessResult<bool>();
            try
            {
                // ExtractHost drops any scheme, path and port written inside the address, so the
                // separate port argument is always the port used.
                string host = ExtractHost(adress);

                using (var tcpClient = new TcpClient())
                {
                    // Wait blocks for at most the timeout. If the connect task faults, for example
                    // because the connection is refused, Wait throws an AggregateException into
                    // the catch instead of returning.
                    if (tcpClient.ConnectAsync(host, port).Wait(TimeSpan.FromSeconds(PortCheckTimeoutSeconds)))
                    {
                        res.Result = tcpClient.Connected;
                    }
                    else
                    {
                        res.AddMessage($"Timeout while connecting to {host}:{port}", BusinessStatus.Error);
                        res.Result = false;
                    }
                }
            }
            catch (Exception e)
            {
                // Wait wraps the socket error in an AggregateException; GetBaseException unwraps
                // it so the message shown is the underlying error.
                Exception inner = e is AggregateException ? e.GetBaseException() : e;
                res.AddMessage(inner.Message, BusinessStatus.Error);
                res.Result = false;
            }
            return res;
        }

        /// <summary>
        /// Extract host from host/port string.
        /// Supports FQDNs (www.google.fr)
        /// Supports domains containing scheme (http://www.google.fr, https://www.google.fr ...)
        /// </summary>
        /// <param name="adress"></param>
        /// <returns></returns>
        static string ExtractHost(string adress)
        {
            adress = adress.Trim();

            if (!adress.Contains("://"))
            {
                adress = "http://" + adress;
            }
            Uri uri = new Uri(adress);
            // DnsSafeHost also removes the brackets around IPv6 literals.
            return uri.DnsSafeHost;
        }
    }
}
