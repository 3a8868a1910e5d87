/*
 * Reads a created purchase attribute: numeric id, alias, description, value type and creation
 * date. The date stays a raw string, so its format passes through unparsed.
 */
using System;

using Clients.SailPlay.Base;

using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class CreatePurchaseAttributeResponseContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty(PropertyName = "create_date")]
        public string CreateDate { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "alias")]
        public string Alias { get; set; }

        [JsonProperty(PropertyName = "value_type")]
        public string ValueType { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        #endregion
    }
}
