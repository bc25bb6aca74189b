/*
 * Checks how HaspProviderV2 reads and changes the keys in the Sentinel state file. It lists them
 * as licences, produces a C2V, and moves a key between two hosts. TwoKeys, also used by EmsTests,
 * holds one key with a single perpetual feature. The other key has dated features, an unnamed
 * perpetual feature and a product without features.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Providers.Business;
using Providers.HaspAPI;
using Xunit;

namespace Providers.Tests
{
    [Collection(SentinelCollection.Name)]
    public class HaspProviderV2Tests
    {
        public const string TwoKeys =
            "<key id=\"111\" type=\"HASP HL Pro\"><product id=\"91\"><feature id=\"18\" perpetual=\"true\" /></product></key>" +
            "<key id=\"222\" type=\"Sentinel SL\"><product id=\"65\">" +
            "<feature id=\"13\" perpetual=\"false\" expiration=\"2027-06-30\" /><feature id=\"14\" perpetual=\"false\" expiration=\"2027-03-31\" /><feature id=\"99\" perpetual=\"true\" />" +
            "</product><product id=\"7\" /></key>";

        private readonly HaspProviderV2 _provider = new HaspProviderV2();

        [Fact]
        public void ListingGivesOneLicencePerKeyWithNamedProductsAndTheEarliestEndOfATrial()
        {
            using (new SentinelState("1", TwoKeys))
            {
                List<ILicence> licences = _provider.GetLocalLicences(out string error);

                Assert.Equal(string.Empty, error);
                Assert.Equal(new[] { "111", "222" }, licences.Select(l => l.KeyId));
                ILicence full = licences[0], trial = licences[1];
                Assert.Equal("HASP HL Pro", full.KeyType);
                Assert.Equal(new[] { "Foxta v5" }, full.Products);
                Assert.Equal(Tuple.Create("Foxta v5 commun", "Perpetual"), Assert.Single(full.Features));
                // Every feature of key 111 is perpetual, so it is Full and has no expiration date.
                Assert.Equal(LicenceTypeEnum.Full, full.LicenceType);
                Assert.False(full.HasExpirationDate);
                // Ids missing from the catalog, product 7 and feature 99, fall back to the bare id
                // as their name.
                Assert.Equal(new[] { "Talren v6", "7" }, trial.Products);
                Assert.Equal(new[] { "Talren v6 commun", "Talren v6 standard", "99" }, trial.Features.Select(f => f.Item1));
                // One non-perpetual feature makes the key a Trial. Its expiration is the earlier
                // of the two dates, although the later one is listed first.
                Assert.Equal(LicenceTypeEnum.Trial, trial.LicenceType);
                Assert.True(trial.HasExpirationDate);
                Assert.Equal(new DateTime(2027, 3, 31), trial.ExpirationDate);
            }
        }

        [Fact]
        public void ListingIsEmptyWithoutKeyAndNullWithAnErrorWithoutService()
        {
            using (new SentinelState("1", string.Empty))
            {
                // A state file without keys still means a service is installed, so the list is
                // empty with no error. After Dispose the variable is unset, giving null and an
                // error.
                Assert.Empty(_provider.GetLocalLicences(out string error));
                Assert.Equal(string.Empty, error);
            }

            Assert.Null(_provider.GetLocalLicences(out string noService));
            Assert.NotEmpty(noService);
        }

        [Fact]
        public void C2VOfAnUnknownKeyIsAnError()
        {
            using (new SentinelState("1", TwoKeys))
            {
                Assert.Contains("111", _provider.GenerateC2V("111", out string found));
                // No key has id 333, so GenerateC2V returns null with an error instead of text
                // containing the id.
                Assert.Null(_provider.GenerateC2V("333", out string error));
                Assert.NotEmpty(error);
            }
        }

        [Fact]
        public void H2HTransferMovesTheKeyToTheRecipientOnly()
        {
            // The two files, ids 1 and 2, act as separate hosts. The recipient is created last, so
            // the variable points at it for GenerateRecipientInfo. Use switches back to the source
            // before Rehost.
            using (var source = new SentinelState("1", TwoKeys))
            using (var recipient = new SentinelState("2", string.Empty))
            {
                string recipientInfo = _provider.GenerateRecipientInfo(out string recipientError);
                source.Use();
                string h2h = _provider.Rehost("222", recipientInfo, out string rehostError);

                Assert.Equal(string.Empty, recipientError);
                Assert.Equal(string.Empty, rehostError);
                // Rehost removes key 222 from the source, and the source refuses the transfer
                // meant for the recipient.
                Assert.Equal(new[] { "111" }, _provider.GetLocalLicences(out _).Select(l => l.KeyId));
                Assert.False(_provider.ActivateV2C(h2h, out string sourceError));
                Assert.NotEmpty(sourceError);

                recipient.Use();
                Assert.True(_provider.ActivateV2C(h2h, out string applyError));
                Assert.Equal(string.Empty, applyError);
                // The key arrives with its dated features, so it stays a Trial.
                ILicence moved = Assert.Single(_provider.GetLocalLicences(out _));
                Assert.Equal("222", moved.KeyId);
                Assert.Equal(LicenceTypeEnum.Trial, moved.LicenceType);
            }
        }
    }
}
