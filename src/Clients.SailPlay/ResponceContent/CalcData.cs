/*
 * Reads a response carrying applied and possible marketing actions, a cart with totals and
 * positions, and recommendation strings. Any of these stays null if its key is absent from the
 * JSON.
 */
using System.Collections.ObjectModel;

using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class CalcData : BaseSailPlayResponceContent
    {
        [JsonProperty("marketing_actions_applied")]
        public ReadOnlyCollection<MarketingAction> MarketingActionsApplied { get; set; }

        [JsonProperty("possible_marketing_actions")]
        public ReadOnlyCollection<MarketingAction> PossibleMarketingActions { get; set; }

        [JsonProperty("cart")]
        public CartData Cart { get; set; }

        [JsonProperty("recommendations")]
        public ReadOnlyCollection<string> Recommendations { get; set; }
    }
}
