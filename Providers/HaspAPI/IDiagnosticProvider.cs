/*
 * Contract for the local licence-runtime and network checks, so callers can depend on it instead
 * of on the concrete provider.
 */
namespace Providers.HaspAPI
{
    public interface IDiagnosticProvider
    {
        void AddSolnerexAdressToEMS(out string error);
        bool CheckEMSUrl(out string error);
        string GetLDKVersion(out string error);
        BusinessResult<bool> CheckPortOpen(string adress, int port);
        bool HaspvlibIsInstalled(out string error, out string version);
    }
}
