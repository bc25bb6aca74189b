/*
 * Reads ItemProductFeatures from JSON that may come in several shapes and writes it back in one
 * fixed shape. Read buffers the current value into a JsonDocument. It then accepts a wrapper
 * object, a bare feature object, or an array of either, and deserializes each feature with the
 * caller's options. Write always emits an object holding an itemProductFeature array, so any
 * accepted input shape comes back out in the wrapper form.
 */
using Providers.Entities;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Providers.HaspAPI.Xml
{
    public class ItemProductFeaturesConverter : JsonConverter<ItemProductFeatures>
    {
        public override ItemProductFeatures Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            // A JSON null becomes a null object, not an empty list.
            if (reader.TokenType == JsonTokenType.Null)
                return null;

            // The list starts empty, so a shape not matched below yields an empty list rather than
            // an error. Examples are a string, a number, or an object with none of the expected
            // keys.
            var features = new ItemProductFeatures
            {
                ItemProductFeatureList = new List<ItemProductFeature>()
            };

            // ParseValue consumes the whole value and leaves the reader at its end, as a
            // converter's Read must; disposing the document releases its pooled buffers.
            using (var doc = JsonDocument.ParseValue(ref reader))
            {
                var root = doc.RootElement;
                
                if (root.ValueKind == JsonValueKind.Object)
                {

                    // Example: {"itemProductFeature":[{...},{...}]} adds two features, and
                    // {"itemProductFeature":{...}} adds one; any other value under that key adds
                    // nothing.
                    if (root.TryGetProperty("itemProductFeature", out var singleItem))
                    {

                        if (singleItem.ValueKind == JsonValueKind.Array)
                        {
                            foreach (var itemElement in singleItem.EnumerateArray())
                            {
                                // GetRawText copies the element's JSON text, which is then parsed
                                // a second time with the caller's options.
                                var itemFeature = JsonSerializer.Deserialize<ItemProductFeature>(
                                    itemElement.GetRawText(),
                                    options);
                                features.ItemProductFeatureList.Add(itemFeature);
                            }
                        }
                        else if (singleItem.ValueKind == JsonValueKind.Object)
                        {
                            var itemFeature = JsonSerializer.Deserialize<ItemProductFeature>(
                                singleItem.GetRawText(),
                                options);
                            features.ItemProductFeatureList.Add(itemFeature);
                        }
                    }
                    else if (root.TryGetProperty("featureMultiplier", out _) ||
                             root.TryGetProperty("feature", out _))
                    {

                        // An object without the wrapper key counts as one bare feature only if it
                        // has featureMultiplier or feature. When the wrapper key is also present,
                        // the wrapper branch above is taken instead.
                        var itemFeature = JsonSerializer.Deserialize<ItemProductFeature>(
                            root.GetRawText(),
                            options);
                        features.ItemProductFeatureList.Add(itemFeature);
                    }
                }
                else if (root.ValueKind == JsonValueKind.Array)
                {

                    foreach (var element in root.EnumerateArray())
                    {

                        // Each array element is either a wrapper object, unpacked as in the object
                        // case, or anything else, which becomes one feature. Example:
                        // [{"itemProductFeature":[a,b]}, c] yields a, b, c in that order.
                        if (element.ValueKind == JsonValueKind.Object &&
                            element.TryGetProperty("itemProductFeature", out var nestedItem))
                        {
                            if (nestedItem.ValueKind == JsonValueKind.Array)
                            {
                                foreach (var itemElement in nestedItem.EnumerateArray())
                                {
                                    var itemFeature = JsonSerializer.Deserialize<ItemProductFeature>(
                                        itemElement.GetRawText(),
                                        options);
                                    features.ItemProductFeatureList.Add(itemFeature);
                                }
                            }
                            else if (nestedItem.ValueKind == JsonValueKind.Object)
                            {
                                var itemFeature = JsonSerializer.Deserialize<ItemProductFeature>(
                                    nestedItem.GetRawText(),
                                    options);
                                features.ItemProductFeatureList.Add(itemFeature);
                            }
                        }
                        else {

                            // Unlike the top-level object case, no featureMultiplier or feature
                            // key is required here, so any non-wrapper element is deserialized as
                            // a feature.
                            var itemFeature = JsonSerializer.Deserialize<ItemProductFeature>(
                                element.GetRawText(),
                                options);
                            features.ItemProductFeatureList.Add(itemFeature);
                        }
                    }
                }
            }

            // The list keeps the input order, with wrapped arrays flattened in place.
            return features;
        }

        public override void Write(
            Utf8JsonWriter writer,
            ItemProductFeatures value,
            JsonSerializerOptions options)
        {
            // Always writes the wrapper form, whatever shape was read; a null list is written as
            // JSON null inside the wrapper.
            writer.WriteStartObject();
            writer.WritePropertyName("itemProductFeature");
            JsonSerializer.Serialize(writer, value.ItemProductFeatureList, options);
            writer.WriteEndObject();
        }
    }
}
