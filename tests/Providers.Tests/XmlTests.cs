/*
 * Tests two parsing layers. The first is JSON binding of ItemProductFeatures, where a feature
 * entry may arrive as one object, an array, or bare. The second is the XElement attribute helpers,
 * which give a default when an attribute is absent, parse it when present and throw on malformed
 * text.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;
using Providers.Business;
using Providers.Entities;
using Providers.HaspAPI.Xml;
using Xunit;

namespace Providers.Tests
{
    public class XmlTests
    {
        /// <summary>
        /// One element holds every attribute the tests read. These are well-formed values, an empty
        /// string, an enum name in exact and lower case, and text that parses as neither int nor
        /// double.
        /// </summary>
        private static readonly XElement Element = XElement.Parse("<e int=\"12\" double=\"1.5\" bool=\"TRUE\" text=\"\" type=\"Trial\" lower=\"trial\" bad=\"1.5.0\" />");

        /// <summary>
        /// The top-level array case mixes all three shapes and flattens them in order. An object
        /// without feature keys gives an empty list rather than null.
        /// </summary>
        [Theory]
        [InlineData("{\"itemProductFeature\":{\"feature\":{\"id\":\"a\"}}}", "a")]
        [InlineData("{\"itemProductFeature\":[{\"feature\":{\"id\":\"a\"}},{\"feature\":{\"id\":\"b\"}}]}", "a,b")]
        [InlineData("{\"feature\":{\"id\":\"a\"}}", "a")]
        [InlineData("[{\"itemProductFeature\":[{\"feature\":{\"id\":\"a\"}}]},{\"itemProductFeature\":{\"feature\":{\"id\":\"b\"}}},{\"feature\":{\"id\":\"c\"}}]", "a,b,c")]
        [InlineData("{\"other\":1}", "")]
        public void FeaturesAreReadFromEveryShapeTheServiceSends(string json, string ids)
        {
            ItemProductFeatures features = JsonSerializer.Deserialize<ItemProductFeatures>(json);

            Assert.Equal(ids, string.Join(",", features.ItemProductFeatureList.Select(f => f.Feature.Id)));
        }

        [Fact]
        public void FeaturesWrittenAreReadBackAndNullStaysNull()
        {
            var features = new ItemProductFeatures
            {
                ItemProductFeatureList = new[] { "a", "b" }.Select(id => new ItemProductFeature { Feature = new Feature { Id = id } }).ToList()
            };

            string json = JsonSerializer.Serialize(features);
            ItemProduct product = JsonSerializer.Deserialize<ItemProduct>("{\"itemProductFeatures\":null}");

            // Serialising always writes the array form. An explicit null for itemProductFeatures
            // stays null rather than becoming an empty collection.
            Assert.StartsWith("{\"itemProductFeature\":[", json);
            Assert.Equal(new[] { "a", "b" }, JsonSerializer.Deserialize<ItemProductFeatures>(json).ItemProductFeatureList.Select(f => f.Feature.Id));
            Assert.Null(product.ItemProductFeatures);
        }

        [Fact]
        public void AbsentAttributesGiveTheDefaultAndPresentOnesTheirValue()
        {
            Assert.Equal(7, Element.IntAttributeValue("none", 7));
            // Without a passed default an absent double gives NaN. The bool helper reads "TRUE" as
            // true regardless of case.
            Assert.True(double.IsNaN(Element.DoubleAttributeValue("none")));
            Assert.True(Element.BoolAttributeValue("none", true));
            Assert.Equal("default", Element.StringAttributeValue("none", "default"));
            Assert.Equal(12, Element.IntAttributeValue("int", 7));
            Assert.Equal(1.5, Element.DoubleAttributeValue("double"));
            Assert.True(Element.BoolAttributeValue("bool"));
            Assert.Equal("", Element.StringAttributeValue("text", "default"));
        }

        [Fact]
        public void MalformedAttributesThrow()
        {
            // Each helper rejects text meant for another type, such as "1.5" read as int and "12"
            // read as bool.
            Assert.Throws<FormatException>(() => Element.DoubleAttributeValue("bad"));
            Assert.Throws<FormatException>(() => Element.IntAttributeValue("double"));
            Assert.Throws<FormatException>(() => Element.BoolAttributeValue("int"));
        }

        [Fact]
        public void EnumAttributesParseTheExactNameElseGiveTheDefault()
        {
            Assert.Equal(LicenceTypeEnum.Trial, Element.EnumAttributeValue("type", LicenceTypeEnum.Full));
            // Enum parsing is case-sensitive, so "trial" falls back to the default. A non-enum
            // type argument such as int throws ArgumentException.
            Assert.Equal(LicenceTypeEnum.Full, Element.EnumAttributeValue("lower", LicenceTypeEnum.Full));
            Assert.Equal(LicenceTypeEnum.Full, Element.EnumAttributeValue("none", LicenceTypeEnum.Full));
            Assert.Throws<ArgumentException>(() => Element.EnumAttributeValue("int", 0));
        }
    }
}
