/*
 * Checks how the models map to and from JSON with Newtonsoft. The cases cover snake_case field
 * names, numbers read as decimals, values stored as JSON text inside a string, broken nested JSON,
 * and the login body's query-string and JSON forms.
 */
using System;
using System.Linq;

using Clients.SailPlay.Models;
using Clients.SailPlay.RequestBody;
using Clients.SailPlay.ResponceContent;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Xunit;

namespace Clients.SailPlay.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ReadsCalcDataAndHistoryRow()
        {
            var calc = JsonConvert.DeserializeObject<CalcData>(
                "{\"cart\":{\"positions_count\":2,\"total_points\":12.5,\"extra_points\":{\"points_delta\":3},\"positions\":[{},{}]}}");
            var row = JsonConvert.DeserializeObject<HistoryRow>(
                "{\"action\":\"purchase\",\"points_delta\":40,\"store_department_id\":7}");

            Assert.Equal(2, calc.Cart.PositionsCount);
            // In the JSON, 12.5 reads exactly as the decimal 12.5m, and points_delta 3 reads as
            // 3m.
            Assert.Equal(12.5m, calc.Cart.TotalPoints);
            Assert.Equal(3m, calc.Cart.ExtraPoints.PointsDelta);
            // The two empty objects still produce two positions, and this count agrees with
            // positions_count.
            Assert.Equal(2, calc.Cart.Positions.Count);
            Assert.Equal("purchase", row.Action);
            Assert.Equal(40, row.PointsDelta);
            Assert.Equal(7, row.StoreDepartmentId);
        }

        [Fact]
        public void ReadsUserVariableFromJsonString()
        {
            // The value arrives as a string that holds escaped JSON. It is parsed a second time
            // into the subscription, so promotion_id 5, usages_left 2 and expires_at all reach
            // typed properties.
            var variable = JsonConvert.DeserializeObject<UserVariable<BrinetixSubscription>>(
                "{\"name\":\"subscription\",\"value\":\"{\\\"promotion_id\\\":5,\\\"usages_left\\\":2,\\\"expires_at\\\":\\\"2026-12-31T00:00:00\\\"}\"}");

            Assert.Equal(5, variable.Value.PromotionId);
            Assert.Equal(2, variable.Value.UsagesLeft);
            Assert.Equal(new DateTime(2026, 12, 31), variable.Value.ExpiresAt);
        }

        [Fact]
        public void UserVariableEdgeValues()
        {
            // With string as the type argument, an object value comes back as its compact JSON
            // text, {"a":1}.
            Assert.Equal("{\"a\":1}", JsonConvert.DeserializeObject<UserVariable<string>>("{\"value\":{\"a\":1}}").Value);
            // An empty string gives a null value instead of an error.
            Assert.Null(JsonConvert.DeserializeObject<UserVariable<BrinetixSubscription>>("{\"value\":\"\"}").Value);
            // Text that is not JSON throws JsonSerializationException, unlike the favourite dish
            // values below, which become null.
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<UserVariable<BrinetixSubscription>>("{\"value\":\"not json\"}"));
        }

        [Fact]
        public void WritesUserVariableValueAsJsonString()
        {
            var json = JsonConvert.SerializeObject(new UserVariable<BrinetixSubscription> { Value = new BrinetixSubscription { PromotionId = 5 } });

            // On the way out, the value is written as a JSON string and not as a nested object.
            // The test parses that string again to find promotion_id 5.
            var value = JObject.Parse(json)["value"];
            Assert.Equal(JTokenType.String, value.Type);
            Assert.Equal(5, JObject.Parse(value.Value<string>())["promotion_id"].Value<int>());
        }

        [Fact]
        public void ReadsFavouriteDishFromJsonString()
        {
            var attributes = JsonConvert.DeserializeObject<UserAttributes>(
                "{\"result\":{\"Favorite_Dish\":[{\"value\":\"{\\\"items\\\":[{\\\"sku\\\":\\\"pizza\\\",\\\"qty\\\":2,\\\"modifiers\\\":[{\\\"sku\\\":\\\"cheese\\\",\\\"qty\\\":1}]}]}\"},{\"value\":\"{broken\"}]}}");

            // Each Favorite_Dish entry holds JSON text. Parsing it yields items whose qty maps to
            // Quantity and whose modifiers nest the same sku/qty shape.
            var item = attributes.Result.FavouriteDish[0].Value.Items.Single();
            Assert.Equal("pizza", item.Sku);
            Assert.Equal(2, item.Quantity);
            Assert.Equal("cheese", item.Modifiers.Single().Sku);
            // The second entry, "{broken", yields a null value and does not throw.
            Assert.Null(attributes.Result.FavouriteDish[1].Value);
        }

        [Fact]
        public void ListsAttributeNamesAndSkus()
        {
            // The names come in this order, and the third one contains a space.
            Assert.Equal(new[] { "Favorite_Dish", "Recommended_Dish", "Bonus Dish" }, UserAttributesResult.JsonPropertyNames);
            // RefId is split on commas and trimmed, so "a, b,c" gives a, b, c.
            Assert.Equal(new[] { "a", "b", "c" }, new UserAttributesResultValueData { RefId = "a, b,c" }.GetSkus());
        }

        [Fact]
        public void WritesLoginRequestBody()
        {
            var body = new LoginRequestBody("15", "key", "1234");

            // The query string keeps the order id, key, pin, and that is the form the login
            // example puts in the request path.
            Assert.Equal("store_department_id=15&store_department_key=key&pin_code=1234", body.ToString());
            // All three values serialize as JSON strings, even the numeric-looking id 15.
            Assert.Equal("{\"store_department_id\":\"15\",\"store_department_key\":\"key\",\"pin_code\":\"1234\"}", JsonConvert.SerializeObject(body));
        }
    }
}
