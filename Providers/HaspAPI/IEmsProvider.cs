/*
 * Contract for the asynchronous EMS server calls: checking for updates, downloading them and
 * activating keys, each returning a BusinessResult.
 */
using System.Threading.Tasks;
using Providers.Entities;

namespace Providers.HaspAPI
{
    public interface IEmsProvider
    {
        Task<BusinessResult<bool>> CheckLicenceUpdateStatusAsync(string c2v);
        Task<BusinessResult<string>> FetchUpdatesAsync(string c2v);
        Task<BusinessResult<string>> ActivateKeyAsync(string entitlementId, string c2v);
    }
}
