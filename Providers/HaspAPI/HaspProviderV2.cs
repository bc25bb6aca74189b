/*
 * Lists the licences on the machine's Sentinel keys and keeps them in step with the entitlement
 * server. Each Hasp status passes through IsOk, which gives an empty error or the status's name,
 * and string results come back null on failure. The server-backed operations read a C2V from the
 * keys, hand it to emsProvider on the thread pool and wait, then apply any V2C that comes back
 * with ActivateV2C.
 */
using Aladdin.HASP;
using Providers.Business;
using Providers.HaspAPI.Xml;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Providers.HaspAPI
{
    /// <summary>
    /// The licences on the machine's Sentinel keys and their updates from the entitlement server;
    /// the diagnostic of the local licence manager is handed on to DiagnosticProvider.
    /// </summary>
    public class HaspProviderV2 : IHaspProvider
    {
        /// <summary>
        /// Read once for the type from the VendorCode app setting and passed to every Hasp call
        /// that takes a vendor code; a missing setting leaves it null.
        /// </summary>
        private static readonly string vendorCode = ConfigurationManager.AppSettings["VendorCode"];

        /// <summary>
        /// Each instance builds its own providers, and LicenceViewModel.ApplyUpdate makes a new
        /// HaspProviderV2 for every call, so no state carries over between those calls.
        /// </summary>
        private readonly IDiagnosticProvider diagnosticProvider = new DiagnosticProvider();

        private readonly IEmsProvider emsProvider = new EmsProvider();

        public void AddSolnerexAdressToEMS(out string error) => diagnosticProvider.AddSolnerexAdressToEMS(out error);

        public bool CheckEMSUrl(out string error) => diagnosticProvider.CheckEMSUrl(out error);

        public string GetLDKVersion(out string error) => diagnosticProvider.GetLDKVersion(out error);

        public BusinessResult<bool> CheckPortOpen(string adress, int port) => diagnosticProvider.CheckPortOpen(adress, port);

        public bool HaspvlibIsInstalled(out string error, out string version) => diagnosticProvider.HaspvlibIsInstalled(out error, out version);

        /// <summary>
        /// One licence a key. A key with an expiring feature is a Trial that ends at its earliest
        /// end date. Null, with the error, when the keys can't be read.
        /// </summary>
        public List<ILicence> GetLocalLicences(out string error)
        {
            string info = GetInfo("<haspscope/>", "<haspformat root=\"hasp_info\"/>", out error);
            if (info == null)
            {
                return null;
            }
            try
            {
                var licences = new List<ILicence>();
                // Each key element of the root gives one Licence, so a machine with no key gives
                // an empty list, not null.
                foreach (XElement key in XElement.Parse(info).Elements("key"))
                {
                    var licence = new Licence { KeyId = key.StringAttributeValue("id"), KeyType = key.StringAttributeValue("type") };
                    foreach (XElement product in key.Elements("product"))
                    {
                        int productId = product.IntAttributeValue("id");
                        // When the catalog gives null, the numeric id is shown instead, in
                        // invariant culture: product 42 with no entry is listed as "42".
                        licence.Products.Add(ProductCatalog.GetProductName(productId) ?? productId.ToString(CultureInfo.InvariantCulture));
                        foreach (XElement feature in product.Elements("feature"))
                        {
                            int featureId = feature.IntAttributeValue("id");
                            string featureLicence = "Perpetual";
                            // Only a non-perpetual feature sets an end date and turns the licence
                            // into a Trial; a key whose features are all perpetual keeps the type
                            // and date the new Licence had.
                            if (!feature.BoolAttributeValue("perpetual", true))
                            {
                                // An expiration that can't be parsed throws here, and the catch
                                // below then drops the whole listing, not just this feature.
                                DateTime end = DateTime.Parse(feature.StringAttributeValue("expiration"), CultureInfo.InvariantCulture);
                                featureLicence = "Expires " + end.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                                // Keeps the earliest end over all features of the key: a feature
                                // ending in March followed by one ending in January leaves
                                // January. The HasExpirationDate test lets the first end replace
                                // whatever ExpirationDate held before.
                                if (!licence.HasExpirationDate || end < licence.ExpirationDate)
                                {
                                    licence.ExpirationDate = end;
                                }
                                licence.HasExpirationDate = true;
                                licence.LicenceType = LicenceTypeEnum.Trial;
                            }
                            licence.Features.Add(Tuple.Create(ProductCatalog.GetFeatureName(featureId) ?? featureId.ToString(CultureInfo.InvariantCulture), featureLicence));
                        }
                    }
                    licences.Add(licence);
                }
                return licences;
            }
            catch (Exception e)
            {
                error = e.Message;
                return null;
            }
        }

        /// <summary>
        /// The fingerprint of this machine, which a new activation is made for.
        /// </summary>
        public string GenerateC2V(out string error) => GetInfo("<haspscope/>", "host_fingerprint", out error);

        /// <summary>
        /// The C2V of the single key with this id, scoped by KeyScope; the update check and
        /// ApplyUpdate send it to the server.
        /// </summary>
        public string GenerateC2V(string keyId, out string error) => GetInfo(KeyScope(keyId), "updateinfo", out error);

        public bool ActivateV2C(string v2cFile, out string error)
        {
            string acknowledge = null;
            return IsOk(Hasp.Update(v2cFile, ref acknowledge), out error);
        }

        /// <summary>
        /// The identification of this machine that a key transferred to it is addressed to.
        /// </summary>
        public string GenerateRecipientInfo(out string error) => GetInfo("<haspscope/>", "<haspformat root=\"location\"/>", out error);

        /// <summary>
        /// Moves the key off this machine into an H2H for the recipient.
        /// </summary>
        public string Rehost(string keyId, string recipientContent, out string error)
        {
            string info = null;
            // On success the H2H for the recipient comes back in info; on any other status the
            // result is null and error names the status.
            return IsOk(Hasp.Transfer("<rehost/>", KeyScope(keyId), vendorCode, recipientContent, ref info), out error) ? info : null;
        }

        public bool ActivateKey(string key, out string error)
        {
            // Three steps, each ending the call with error set when it fails: the machine
            // fingerprint, the server's activation of the product key for it, and applying the
            // returned V2C.
            string c2v = GenerateC2V(out error);
            if (c2v == null)
            {
                return false;
            }
            // The calls to the server run on the thread pool, so blocking here never waits on
            // a continuation that needs the calling thread.
            BusinessResult<string> res = Task.Run(() => emsProvider.ActivateKeyAsync(key, c2v)).GetAwaiter().GetResult();
            // A null Result means no V2C came back; all gathered messages, one per line, become
            // the error.
            if (res.Result == null)
            {
                error = Messages(res);
                return false;
            }
            return ActivateV2C(res.Result, out error);
        }

        public BusinessResult<bool> CheckLicenceUpdateStatus(string keyId)
        {
            string c2v = GenerateC2V(keyId, out string error);
            if (c2v == null)
            {
                // A key that can't be read yields a result whose single Error message makes
                // IsSuccess false, the same signal as a failed server call; Result stays false.
                var res = new BusinessResult<bool>();
                res.AddMessage(error, BusinessStatus.Error);
                return res;
            }
            return Task.Run(() => emsProvider.CheckLicenceUpdateStatusAsync(c2v)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// A licence whose check failed is left unchecked; the errors of all checks are gathered.
        /// </summary>
        public bool CheckLicencesUpdateStatus(List<ILicence> licences, out string error)
        {
            var errors = new List<string>();
            foreach (ILicence licence in licences)
            {
                BusinessResult<bool> res = CheckLicenceUpdateStatus(licence.KeyId);
                // A failed check leaves both flags false, so the listing shows an empty status; a
                // successful check whose Result is true gives checked and not up to date, shown as
                // "Update available".
                licence.IsStatusChecked = res.IsSuccess;
                licence.IsUpToDate = res.IsSuccess && !res.Result;
                if (!res.IsSuccess)
                {
                    errors.Add(Messages(res));
                }
            }
            // Errors of separate licences go one per line; with none, error is empty and true is
            // returned, also for an empty list.
            error = string.Join(Environment.NewLine, errors);
            return errors.Count == 0;
        }

        public bool ApplyUpdate(ILicence licence, out string error) => ApplyUpdate(licence.KeyId, out error);

        /// <summary>
        /// Same steps as ActivateKey, but the C2V describes the existing key and the server is
        /// asked for its pending updates.
        /// </summary>
        public bool ApplyUpdate(string keyId, out string error)
        {
            string c2v = GenerateC2V(keyId, out error);
            if (c2v == null)
            {
                return false;
            }
            BusinessResult<string> res = Task.Run(() => emsProvider.FetchUpdatesAsync(c2v)).GetAwaiter().GetResult();
            if (res.Result == null)
            {
                error = Messages(res);
                return false;
            }
            return ActivateV2C(res.Result, out error);
        }

        private static string GetInfo(string scope, string format, out string error)
        {
            string info = null;
            return IsOk(Hasp.GetInfo(scope, format, vendorCode, ref info), out error) ? info : null;
        }

        private static bool IsOk(HaspStatus status, out string error)
        {
            error = status == HaspStatus.StatusOk ? string.Empty : status.ToString();
            return status == HaspStatus.StatusOk;
        }

        /// <summary>
        /// For key "123" this gives a haspscope element holding &lt;hasp id="123" /&gt;; XAttribute
        /// escapes the id, and a null id throws ArgumentNullException.
        /// </summary>
        private static string KeyScope(string keyId) => new XElement("haspscope", new XElement("hasp", new XAttribute("id", keyId))).ToString();

        /// <summary>
        /// Joins every message, warnings included, not only the Error ones.
        /// </summary>
        private static string Messages<T>(BusinessResult<T> res) => string.Join(Environment.NewLine, res.Messages.Select(m => m.Message));
    }
}
