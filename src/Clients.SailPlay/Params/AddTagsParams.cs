/*
 * Carries the cashier id, cashier name and store department id for a tag request, serialized under
 * snake_case keys.
 */
using System;

using Newtonsoft.Json;

namespace Clients.SailPlay.Params
{
    public class AddTagsParams
    {
        #region Properties

        [JsonProperty("cashier_id")]
        public Guid CashierId { get; set; }

        [JsonProperty("cashier_name")]
        public string CashierName { get; set; }

        [JsonProperty("store_department_id")]
        public string StoreDepartmentId { get; set; }

        #endregion
    }
}
