using System;
using System.Collections.Generic;
using System.Linq;

namespace Providers.Business
{
    public class Licence : ILicence
    {
        /// <summary>
        /// license Key identifier
        /// </summary>
        public string KeyId { get; set; }

        /// <summary>
        /// license key type (ex : HASP rainbow hardware)
        /// </summary>
        public string KeyType { get; set; }

        /// <summary>
        ///  customer's name
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// the type of license (full, trial)
        /// </summary>
        public LicenceTypeEnum LicenceType { get; set; }

        /// <summary>
        /// Software list with Full license (full license is set for all software in each key)
        /// </summary>
        public List<string> Softwares { 
            // Rebuilt on every read, so any change to the returned list is lost.
            get 
            {
                List<string> res = new List<string>();
                // Products must not be null here. An empty list gives an empty result. Order
                // follows Products, then the template order.
                foreach (string product in Products)
                {
                    foreach (string soft in _softwareList)
                    {
                        // Case-sensitive substring test. For example, a product "Slake Pro" yields
                        // "Slake". Two products that match the same software add it only once.
                        if (product.Contains(soft) && !res.Contains(soft))
                        {
                            res.Add(soft);
                        }
                    }
                }
                return res;
            } 
        }

        /// <summary>
        /// Only for trial licences (limited time)
        /// </summary>
        public DateTime ExpirationDate { get; set; }
        
        /// <summary>
        /// ExpirationDate cannot be null, so this separate flag is set beside it.
        /// </summary>
        public bool HasExpirationDate { get; set; }

        public bool IsUpToDate { get; set; }
        
        public bool IsStatusChecked { get; set; }
        
        /// <summary>
        /// products list assigned to the key (Ex : { PLANE2D, THERMO2D, MESH2D } for straticad, { FOXTA_v3_FULL } for foxta v3 ...)
        /// </summary>
        public List<string> Products { get; set; } = new List<string>();

        /// <summary>
        /// features list assigned to the key (Ex : transient = False has a feature and tells you that the licence allows transient mode in software, false otherwise)
        /// </summary>
        public List<Tuple<string, string>> Features { get; set; } = new List<Tuple<string, string>> { };

        /// <summary>
        /// Software list template
        /// </summary>
        static private List<string> _softwareList = new List<string>
        {
            "FoXta v3", "FoXta v4", "Talren v5", "Talren v6", "K-Réa v4", "K-Réa v5", "Straticad", "Slake", "Scage"
        };
    }
    
}
