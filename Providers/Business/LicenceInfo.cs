/*
 * Plain implementation of ILicenceInfo that keeps the V2c and KeyId strings as auto-properties.
 */
using Providers.Entities;

namespace Providers.Business
{
    class LicenceInfo : ILicenceInfo
    {
        public string V2c { get; set; }

        public string KeyId { get; set; }
    }
}
