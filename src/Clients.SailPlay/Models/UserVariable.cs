/*
 * Models a named per-user variable whose value travels as JSON text, plus the converter that turns
 * that text into a typed value. UserVariable<T> reads "value" through JsonStringValueConverter. A
 * JSON string that holds JSON is parsed again and bound to T, so "{\"promotion_id\":1}" can become
 * a BrinetixSubscription, while for T of string the raw text is kept. On write, strings pass
 * through unchanged and other values are serialized into a JSON string, so the value stays text
 * both ways. UserVariableUser identifies the owner by phone, origin user id or email.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;

namespace Clients.SailPlay.Models
{
    public sealed class UserVariable<T>
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        [JsonConverter(typeof(JsonStringValueConverter))]
        public T Value { get; set; }

        [JsonProperty("user")]
        public UserVariableUser User { get; set; }
    }

    public sealed class UserVariableUser
    {
        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("origin_user_id")]
        public string OriginUserId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }

    public sealed class BrinetixSubscription
    {
        [JsonProperty("promotion_id")]
        public int PromotionId { get; set; }

        [JsonProperty("usages_left")]
        public int UsagesLeft { get; set; }

        [JsonProperty("expires_at")]
        public DateTime ExpiresAt { get; set; }
    }

    public sealed class JsonStringValueConverter : JsonConverter
    {
        public override bool CanWrite => true;

        public override bool CanConvert(Type objectType)
        {
            // Returning true for every type lets one converter serve any T of UserVariable.
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields the type default: a zeroed value for non-nullable value types and
            // null for everything else.
            if (reader.TokenType == JsonToken.Null)
            {
                return GetDefaultValue(objectType);
            }

            var token = JToken.Load(reader);

            // String targets are never reparsed. A string token gives its text, and any other
            // token, such as the number 5, gives its compact JSON text "5".
            if (objectType == typeof(string))
            {
                return token.Type == JTokenType.String
                    ? token.Value<string>()
                    : token.ToString(Formatting.None);
            }

            try
            {
                if (token.Type == JTokenType.String)
                {
                    var rawString = token.Value<string>();
                    // Blank or whitespace text maps to the type default, so "" read into an int
                    // variable gives 0.
                    if (string.IsNullOrWhiteSpace(rawString))
                    {
                        return GetDefaultValue(objectType);
                    }

                    // The string content is parsed as JSON: "42" becomes the integer 42 and
                    // "{\"usages_left\":2}" becomes an object, which is then converted with the
                    // same serializer. Text that is not JSON, such as abc, throws here and is
                    // rewrapped below.
                    var innerToken = JToken.Parse(rawString);
                    return innerToken.ToObject(objectType, serializer);
                }

                return token.ToObject(objectType, serializer);
            }
            catch (Exception exception) when (exception is JsonException or FormatException or InvalidCastException)
            {
                // Parse and conversion errors are rewrapped with the target type name and the
                // compact raw token in the message, keeping the original as the inner exception.
                // Other exception types propagate unchanged.
                throw new JsonSerializationException(
                    $"Не удалось десериализовать значение переменной в тип '{objectType.FullName}'. Исходное значение: {token.ToString(Formatting.None)}",
                    exception);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            if (value is string stringValue)
            {
                // Для строковых переменных оставляем сырое значение
                writer.WriteValue(stringValue);
                return;
            }

            // Остальные типы сериализуем как обычный JSON
            var serialized = JsonConvert.SerializeObject(value);
            // Writes JSON text inside a JSON string, e.g. 42 becomes "42", which is the form
            // ReadJson parses back. It uses JsonConvert's default settings, not those of the
            // passed serializer.
            writer.WriteValue(serialized);
        }

        private static object GetDefaultValue(Type type)
        {
            // Nullable<T> and reference types get null. Plain value types get a zeroed instance,
            // e.g. 0 for int or DateTime.MinValue for DateTime.
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null
                ? Activator.CreateInstance(type)
                : null;
        }
    }
}
