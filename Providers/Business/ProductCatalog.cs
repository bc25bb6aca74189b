/*
 * Maps numeric licence identifiers to display names through two fixed lookup tables, one for
 * products and one for features, each read by its own static accessor. The two tables are separate
 * number spaces, so the same number can name different things: 30, for example, is a product in
 * one table and a feature in the other. Both accessors return null for an unknown identifier
 * instead of throwing, so callers must handle a missing name.
 */
using System.Collections.Generic;

namespace Providers.Business
{
    /// <summary>
    /// Product and feature names contained in the Sentinel HASP licence.
    /// </summary>
    public static class ProductCatalog
    {
        /// <summary>
        /// Entries marked with the network suffix have their own ids, separate from the standalone
        /// entries. The collection initializer calls Add, so a duplicate key throws during type
        /// initialization and makes the whole class unusable on first access.
        /// </summary>
        private static readonly Dictionary<int, string> Products = new Dictionary<int, string>
        {
            { 91, "Foxta v5" },
            { 101, "Foxta v5 LT" },
            { 102, "Foxta v5 Pieux" },
            { 59, "Foxta v4" },
            { 60, "Foxta v4 LT" },
            { 61, "Foxta v4 Pieux" },
            { 103, "K-Réa v6 LT" },
            { 104, "K-Réa v6" },
            { 94, "K-Réa v5" },
            { 95, "K-Réa v5 + DE" },
            { 66, "Talren v6 LT" },
            { 65, "Talren v6" },
            { 85, "Talren v6 + Mur" },
            { 31, "Talren v5 LT" },
            { 30, "Talren v5" },
            { 52, "Scage v1" },
            { 54, "Scage v1 + Module 2" },
            { 53, "Slake v1" },
            { 77, "Straticad v3" },
            { 87, "Foxta v5 (réseau)" },
            { 88, "Foxta v5 LT (réseau)" },
            { 89, "Foxta v5 Pieux (réseau)" },
            { 62, "Foxta v4 (réseau)" },
            { 63, "Foxta v4 LT (réseau)" },
            { 64, "Foxta v4 Pieux (réseau)" },
            { 105, "K-Réa v6 LT (réseau)" },
            { 106, "K-Réa v6 (réseau)" },
            { 96, "K-Réa v5 (réseau)" },
            { 97, "K-Réa v5 + DE (réseau)" },
            { 68, "Talren v6 LT (réseau)" },
            { 67, "Talren v6 (réseau)" },
            { 86, "Talren v6 + Mur (réseau)" },
            { 45, "Talren v5 LT (réseau)" },
            { 44, "Talren v5 (réseau)" },
            { 74, "Scage v1 (réseau)" },
            { 58, "Scage v1 + Module 2 (réseau)" },
            { 55, "Slake v1 (réseau)" },
            { 78, "Straticad v3 (réseau)" },
        };

        /// <summary>
        /// Feature ids are looked up only through GetFeatureName and must not be mixed with product
        /// ids.
        /// </summary>
        private static readonly Dictionary<int, string> Features = new Dictionary<int, string>
        {
            { 18, "Foxta v5 commun" },
            { 19, "Foxta v5 complète" },
            { 32, "Foxta v5 LT" },
            { 33, "Foxta v5 Pieux" },
            { 25, "Foxta v4 Commun" },
            { 26, "Foxta v4 Complète" },
            { 27, "Foxta v4 LT" },
            { 28, "Foxta v4 Pieux" },
            { 34, "K-Réa v6 commun" },
            { 35, "K-Réa v6 complète" },
            { 30, "K-Réa v5" },
            { 31, "Option DE de K-Réa v5" },
            { 13, "Talren v6 commun" },
            { 14, "Talren v6 standard" },
            { 20, "Option Mur de Talren v6" },
            { 10, "Talren v5 LT" },
            { 9, "Talren v5" },
            { 22, "Scage v1 module 1" },
            { 24, "Scage v1 module 2" },
            { 23, "Slake v1" },
            { 29, "Straticad v3" },
        };

        // Suffix of network licence names
        private const string NetworkSuffix = " (réseau)";

        public static string GetProductName(int productId)
        {
            // TryGetValue needs a single lookup: 91 yields its entry, while 0 yields null.
            return Products.TryGetValue(productId, out string name) ? name : null;
        }

        public static string GetFeatureName(int featureId)
        {
            return Features.TryGetValue(featureId, out string name) ? name : null;
        }
    }
}
