/*
 * Maps one history row: the action, its date with offset, a completion flag, awarded and debited
 * point deltas, order number, price and store department.
 */
using Clients.SailPlay.Base;

using Newtonsoft.Json;

using System;

namespace Clients.SailPlay.Models
{
    public class HistoryRow : BaseSailPlayModel
    {
        #region Properties

        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("action_date")]
        public DateTimeOffset ActionDate { get; set; }

        [JsonProperty("is_completed")]
        public bool IsCompleted { get; set; }

        [JsonProperty("points_delta")]
        public int PointsDelta { get; set; }

        [JsonProperty("order_num")]
        public string OrderNum { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("debited_points_delta")]
        public int DebitedPointsDelta { get; set; }

        /// <summary>
        /// Here the store department id is an int, while AddTagsParams and LoginRequestBody carry
        /// it as a string.
        /// </summary>
        [JsonProperty("store_department_id")]
        public int StoreDepartmentId { get; set; }

        #endregion
    }
}
