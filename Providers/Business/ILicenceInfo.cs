/*
 * Internal contract pairing a V2c string with a KeyId string.
 */
using Providers.Entities;

namespace Providers.Business
{
    interface ILicenceInfo
    {
        string V2c { get; set; }
        string KeyId { get; set; }
    }
}
