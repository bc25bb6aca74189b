/*
 * Contract for a provider that works with HASP licence keys. It checks EMS and port reachability,
 * reads the installed LDK version, activates keys and lists local licences. It also checks and
 * applies updates, generates C2V data and activates V2C files. Eleven of its methods report
 * failure through an out error string next to their bool or value. CheckPortOpen and
 * CheckLicenceUpdateStatus return BusinessResult<bool> instead.
 */
using Providers.Business;
using System.Collections.Generic;

namespace Providers.HaspAPI
{
    public interface IHaspProvider
    {

        void AddSolnerexAdressToEMS(out string error);

        bool CheckEMSUrl(out string error);

        string GetLDKVersion(out string error);

        BusinessResult<bool> CheckPortOpen(string adress, int port);

        bool ActivateKey(string key, out string error);

        List<ILicence> GetLocalLicences(out string error);

        /// <summary>
        /// Checks a whole list of licences, while CheckLicenceUpdateStatus checks a single keyId.
        /// </summary>
        bool CheckLicencesUpdateStatus(List<ILicence> licences, out string error);

        BusinessResult<bool> CheckLicenceUpdateStatus(string keyId);
        string GenerateC2V(out string error);

        string GenerateC2V(string keyId, out string error);

        bool ActivateV2C(string v2cFile, out string error);

        bool ApplyUpdate(ILicence licence, out string error);

        bool ApplyUpdate(string keyId, out string error);

        bool HaspvlibIsInstalled(out string error, out string version);
    }
}
