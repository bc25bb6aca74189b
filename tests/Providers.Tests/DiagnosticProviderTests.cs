/*
 * Tests the diagnostic checks. A TCP port probe runs against a real loopback listener. The
 * version, EMS address and haspvlib checks read the Sentinel state file that SentinelState writes
 * and points SENTINEL_STANDIN at. The collection attribute keeps other tests from changing that
 * process-wide variable during these tests.
 */
using System.Net;
using System.Net.Sockets;
using Providers.HaspAPI;
using Providers.Localization;
using Xunit;

namespace Providers.Tests
{
    [Collection(SentinelCollection.Name)]
    public class DiagnosticProviderTests
    {
        private readonly DiagnosticProvider _provider = new DiagnosticProvider();

        [Fact]
        public void CheckPortOpenIsTrueForAnOpenPortAndFalseWithTheSocketErrorForAClosedOne()
        {
            // Port 0 makes the OS pick a free port, read back from LocalEndpoint, so the test
            // never collides with a port already in use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            BusinessResult<bool> open = _provider.CheckPortOpen("http://127.0.0.1", port);
            listener.Stop();
            BusinessResult<bool> closed = _provider.CheckPortOpen("127.0.0.1", port);

            Assert.True(open.Result);
            Assert.True(open.IsSuccess);
            Assert.False(closed.Result);
            Assert.False(closed.IsSuccess);
            Assert.Contains("refused", Assert.Single(closed.Messages).Message);
        }

        [Fact]
        public void GetLDKVersionGivesTheHighestRunTimePackage()
        {
            using (new SentinelState("1", "<license_manager>" +
                "<driver_info><name>Run-time Package</name><version>8.9</version></driver_info>" +
                "<driver_info><name>Run-time Package</name><version>8.31</version></driver_info>" +
                "<driver_info><name>License Manager</name><version>31.0</version></driver_info>" +
                "</license_manager>"))
            {
                // The version must be compared numerically: 8.31 wins over 8.9 because 31 > 9. The
                // License Manager entry is ignored despite its higher number.
                Assert.Equal("8.31", _provider.GetLDKVersion(out string error));
                Assert.Equal(string.Empty, error);
            }
        }

        [Fact]
        public void WithoutLicenceManagerGetLDKVersionGivesMinusOneAndLMNotFound()
        {
            // No SentinelState exists here, so SENTINEL_STANDIN is unset and no service is found.
            Assert.Equal("-1", _provider.GetLDKVersion(out string error));
            Assert.Equal(LocalizationProvider.Get("LMNotFound"), error);
        }

        [Fact]
        public void CheckEMSUrlFailsUntilTheEmsAddressIsAdded()
        {
            using (new SentinelState("1", "<config><emsurl>http://localhost:8080/other</emsurl></config>"))
            {
                Assert.False(_provider.CheckEMSUrl(out string missing));
                Assert.Equal(LocalizationProvider.Get("CannotFindSolnerexAdressInEmsUrl"), missing);

                // The added address is expected to be written to the state file, so the next check
                // in the same block succeeds.
                _provider.AddSolnerexAdressToEMS(out string addError);

                Assert.Equal(string.Empty, addError);
                Assert.True(_provider.CheckEMSUrl(out string error));
                Assert.Equal(string.Empty, error);
            }
        }

        [Fact]
        public void HaspvlibIsNotInstalledHere()
        {
            Assert.False(_provider.HaspvlibIsInstalled(out string error, out string version));
            Assert.Equal(LocalizationProvider.Get("HaspvlibNotInstalled"), error);
            Assert.Equal(string.Empty, version);
        }
    }
}
