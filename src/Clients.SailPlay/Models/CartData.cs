/*
 * Maps a cart JSON object into position count and list, point totals, extra point delta, text
 * blocks, total price and two discount-point caps, each bound to its snake_case key through
 * Newtonsoft attributes.
 */
#region

using System.Collections.ObjectModel;
using Clients.SailPlay.Base;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.Models
{
    public class CartData : BaseSailPlayModel
    {
        #region Properties

        [JsonProperty("positions_count")]
        public int PositionsCount { get; set; }

        [JsonProperty("extra_points")]
        public ExtraPoints ExtraPoints { get; set; }

        [JsonProperty("total_points")]
        public decimal TotalPoints { get; set; }

        [JsonProperty("text_blocks")]
        public ReadOnlyCollection<PurchaseCartTextBlock> TextBlocks { get; set; }

        [JsonProperty("total_price")]
        public decimal TotalPrice { get; set; }

        [JsonProperty("total_discount_points_max_for_user")]
        public int TotalDiscountPointsMaxForUser { get; set; }

        /// <summary>
        /// Newtonsoft fills ReadOnlyCollection properties by wrapping a list it builds. A key
        /// missing from the JSON leaves the property null, not an empty collection.
        /// </summary>
        [JsonProperty("positions")]
        public ReadOnlyCollection<PurchaseCartPosition> Positions { get; set; }

        [JsonProperty("total_discount_points_max")]
        public int TotalDiscountPointsMax { get; set; }

        #endregion
    }
}
