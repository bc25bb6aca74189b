/*
 * Checks two lookups that need no Sentinel state. The catalog keeps product names and feature
 * names in separate id tables. A licence derives its Softwares list by matching its product names
 * against known names.
 */
using System.Collections.Generic;
using Providers.Business;
using Xunit;

namespace Providers.Tests
{
    public class BusinessTests
    {
        [Fact]
        public void ProductCatalogNamesKnownIdsInTheirOwnTableAndGivesNullForUnknownOnes()
        {
            Assert.Equal("Talren v6", ProductCatalog.GetProductName(65));
            Assert.Equal("Foxta v5 (réseau)", ProductCatalog.GetProductName(87));
            Assert.Equal("Option Mur de Talren v6", ProductCatalog.GetFeatureName(20));
            Assert.Equal("Talren v6 commun", ProductCatalog.GetFeatureName(13));
            // Each getter searches only its own table, so an id known in one table gives null from
            // the other.
            Assert.Null(ProductCatalog.GetProductName(18));
            Assert.Null(ProductCatalog.GetFeatureName(65));
        }

        [Fact]
        public void SoftwaresAreTheTemplateNamesFoundInTheProductsOnceEach()
        {
            var licence = new Licence { Products = new List<string> { "Talren v6 + Mur", "Slake v1", "Slake v1 (réseau)", "Unknown" } };

            // The test expects a plus-suffixed name and both variants of one product to reduce to
            // single entries in first-seen order, and the unmatched name to add nothing.
            Assert.Equal(new[] { "Talren v6", "Slake" }, licence.Softwares);
        }
    }
}
