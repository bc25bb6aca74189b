/*
 * Every test pairs a SentinelState holding the two keys of HaspProviderV2Tests with a server from
 * StartEms. Both are disposed when the using block ends, which keeps each test independent. The
 * last test starts no server so that it reaches the network-failure path.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Ems;
using Providers.Business;
using Providers.HaspAPI;
using Providers.Localization;
using Xunit;

namespace Providers.Tests
{
    /// <summary>
    /// The EMS jobs through HaspProviderV2, against the entitlement server stand-in started at the
    /// ApiUrl of the test config.
    /// </summary>
    [Collection(SentinelCollection.Name)]
    public class EmsTests
    {
        private const string EId = "4f2a9c1e-7b3d-4e8a-9c21-0d5e6f7a8b9c";

        private readonly HaspProviderV2 _provider = new HaspProviderV2();

        private static EmsServer StartEms()
        {
            var apiUrl = new Uri(ConfigurationManager.AppSettings["ApiUrl"]);
            string dataFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // The seed holds one entitlement for EId with two product keys. It also marks keys 111
            // and 222 as issued, the ids of the keys in TwoKeys. The file is deleted once the
            // server is constructed.
            File.WriteAllText(dataFile, "{\"entitlements\":[{\"eId\":\"" + EId + "\",\"pkIds\":[\"pk-1\",\"pk-2\"]}],\"issuedKeys\":[\"111\",\"222\"]}");
            var server = new EmsServer(apiUrl.Host, apiUrl.Port, dataFile);
            File.Delete(dataFile);
            return server;
        }

        [Fact]
        public void ActivationOfAKnownProductKeyIsRefusedAsAlreadyUsedAndOfAnUnknownOneAsAFailure()
        {
            using (new SentinelState("1", HaspProviderV2Tests.TwoKeys))
            using (StartEms())
            {
                // EId is a listed entitlement, so activation is refused as already used. The
                // second id is not in the data file, so it comes back as a failed EMS request.
                Assert.False(_provider.ActivateKey(EId, out string used));
                Assert.False(_provider.ActivateKey("00000000-0000-0000-0000-000000000000", out string unknown));

                Assert.Equal(LocalizationProvider.Get("ActivationCodeAlreadyUsed"), used);
                Assert.StartsWith("La requête EMS a échoué", unknown);
            }
        }

        [Fact]
        public void UpdateCheckMarksEachListedLicenceCheckedAndUpToDateAndGathersTheFailures()
        {
            using (new SentinelState("1", HaspProviderV2Tests.TwoKeys))
            using (StartEms())
            {
                List<ILicence> licences = _provider.GetLocalLicences(out _);

                // Both local keys are issued on the server, so every licence ends up checked and
                // up to date.
                Assert.True(_provider.CheckLicencesUpdateStatus(licences, out string error));
                Assert.Equal(string.Empty, error);
                Assert.All(licences, l => Assert.True(l.IsStatusChecked && l.IsUpToDate));

                var gone = new Licence { KeyId = "333" };
                licences.Add(gone);
                // Key 333 is not issued, so its check fails and it stays unchecked. The first
                // licence is still checked, so failures are gathered rather than stopping the
                // loop.
                Assert.False(_provider.CheckLicencesUpdateStatus(licences, out string goneError));
                Assert.NotEmpty(goneError);
                Assert.False(gone.IsStatusChecked);
                Assert.True(licences[0].IsStatusChecked);
            }
        }

        [Fact]
        public void ApplyUpdateFailsWhenNoUpdateIsAvailable()
        {
            using (new SentinelState("1", HaspProviderV2Tests.TwoKeys))
            using (StartEms())
            {
                Assert.False(_provider.ApplyUpdate("111", out string error));
                Assert.Equal("No updates available", error);
            }
        }

        [Fact]
        public void UpdateCheckWithTheServerDownIsANetworkFailure()
        {
            using (new SentinelState("1", HaspProviderV2Tests.TwoKeys))
            {
                // No server is listening at ApiUrl, so the request cannot connect. The result is
                // flagged as a network failure with exactly one message.
                BusinessResult<bool> res = _provider.CheckLicenceUpdateStatus("111");

                Assert.True(res.IsNetworkFailure);
                Assert.False(res.IsSuccess);
                Assert.NotEmpty(res.Messages.Single().Message);
            }
        }
    }
}
