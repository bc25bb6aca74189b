using System;
using System.Collections.Generic;

namespace Providers.Business
{
    /// <summary>
    /// Softwares has no setter; in Licence it is computed from Products on each read, so set
    /// Products to change it.
    /// </summary>
    public interface ILicence
    {
        /// <summary>
        /// license Key identifier
        /// </summary>
        string KeyId { get; set; }

        /// <summary>
        /// license key type (ex : HASP rainbow hardware)
        /// </summary>
        string KeyType { get; set; }

        /// <summary>
        ///  customer's name
        /// </summary>
        string CustomerName { get; set; }

        /// <summary>
        /// the type of license (full, trial)
        /// </summary>
        LicenceTypeEnum LicenceType { get; set; }

        /// <summary>
        /// Software list with Full license (full license is set for all software in each key)
        /// </summary>
        List<string> Softwares { get; }

        /// <summary>
        /// Only for trial licences (limited time)
        /// </summary>
        DateTime ExpirationDate { get; set; }

        /// <summary>
        /// ExpirationDate is a non-nullable DateTime, so this flag is kept as a separate value next
        /// to it.
        /// </summary>
        bool HasExpirationDate { get; set; }

        /// <summary>
        /// IsUpToDate and IsStatusChecked are plain settable flags; Licence does nothing to keep
        /// them in step with each other.
        /// </summary>
        bool IsUpToDate { get; set; }

        bool IsStatusChecked { get; set; }

        /// <summary>
        /// products list assigned to the key (Ex : { PLANE2D, THERMO2D, MESH2D } for straticad, { FOXTA_v3_FULL } for foxta v3 ...)
        /// </summary>
        List<string> Products { get; set; }

        /// <summary>
        /// features list assigned to the key (Ex : transient = False has a feature and tells you that the licence allows transient mode in software, false otherwise)
        /// </summary>
        List<Tuple<string, string>> Features { get; set; }
    }
}
