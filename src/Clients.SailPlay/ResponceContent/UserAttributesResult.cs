/*
 * Models a user attribute result made of three dish lists: favourite, recommended and bonus. A
 * dish value may arrive as a string of JSON, which JsonStringToObjectConverter reads into items
 * with SKU, comment, quantity and modifiers. JsonPropertyNames lists the JSON keys declared on
 * UserAttributesResult. UserAttributesResultValueData splits a comma-separated SKU list out of its
 * ref_id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;

using Serilog;

namespace Clients.SailPlay.ResponceContent
{
    public class UserAttributesResult
    {
        [JsonProperty("Favorite_Dish")]
        public List<AttributeDish> FavouriteDish { get; set; }

        [JsonProperty("Recommended_Dish")]
        public List<AttributeDish> RecommendedDish { get; set; }

        /// <summary>
        /// This key contains a space, unlike the other two, which use underscores; it must match
        /// the JSON exactly.
        /// </summary>
        [JsonProperty("Bonus Dish")]
        public List<AttributeDish> BonusDish { get; set; }

        /// <summary>
        /// Computed by reflection on every access, not cached. Public properties without a
        /// JsonProperty name are dropped, so this yields "Favorite_Dish", "Recommended_Dish" and
        /// "Bonus Dish".
        /// </summary>
        public static IReadOnlyList<string> JsonPropertyNames => typeof(UserAttributesResult)
                                                                .GetProperties()
                                                                .Select(p => p.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName)
                                                                .Where(n => !string.IsNullOrEmpty(n))
                                                                .ToArray();
    }

    public class AttributeDish
    {
        [JsonProperty("value")]
        [JsonConverter(typeof(JsonStringToObjectConverter<AttributeDishValue>))]
        public AttributeDishValue Value { get; set; }
    }

    public class AttributeDishValue
    {
        [JsonProperty("items")]
        public List<AttributeDishItem> Items { get; set; }
    }

    public class AttributeDishItem
    {
        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("qty")]
        public int Quantity { get; set; }

        [JsonProperty("modifiers")]
        public List<AttributeDishModifier> Modifiers { get; set; }
    }

    public class AttributeDishModifier
    {
        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("qty")]
        public int Quantity { get; set; }
    }

    public class JsonStringToObjectConverter<T> : JsonConverter<T>
    {
        public override T ReadJson(JsonReader reader, Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            try
            {
                // A string token is treated as JSON text and deserialized on its own with
                // JsonConvert's default settings. Blank text gives default(T), which is null for a
                // class.
                if (reader.TokenType == JsonToken.String)
                {
                    var json = (string) reader.Value;
                    if (string.IsNullOrWhiteSpace(json))
                        return default;

                    return JsonConvert.DeserializeObject<T>(json);
                }

                // Any other token, such as an inline object, is read through the current
                // serializer.
                return serializer.Deserialize<T>(reader);
            }
            catch (Exception)
            {
                // Every exception, including one from malformed text, is swallowed and gives
                // default. A bad dish value therefore becomes null instead of failing the whole
                // document.
                return default;
            }
        }

        public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
        {
            // Writes T as an ordinary JSON object, not as a string, so output takes the object
            // form, which ReadJson also accepts.
            serializer.Serialize(writer, value);
        }
    }

    public class UserAttributesResultValue
    {
        [JsonProperty("value")]
        public UserAttributesResultValueData Value { get; set; }
    }

    public class UserAttributesResultValueData
    {
        [JsonProperty("ref_type")]
        public string RefType { get; set; }

        [JsonProperty("ref_id")]
        public string RefId { get; set; }

        public IEnumerable<string> GetSkus()
        {
            try
            {
                // Spaces are stripped before splitting, so "a, b ,c" gives "a", "b", "c", and an
                // empty RefId gives one empty string. A null RefId throws inside the try, is
                // logged, and gives an empty sequence.
                return RefId.Replace(" ", "")
                            .Split(',')
                            .AsEnumerable();
            }
            catch (Exception e)
            {
                Log.Error(e, e.Message);

                return Enumerable.Empty<string>();
            }
        }
    }
}
