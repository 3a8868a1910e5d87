/*
 * Reads the "marketing_actions" array into MarketingAction items. A missing key leaves
 * MarketingActionItems null rather than empty.
 */
#region

using System.Collections.ObjectModel;
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    public class MarketingActions : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("marketing_actions")]
        public ReadOnlyCollection<MarketingAction> MarketingActionItems { get; set; }

        #endregion
    }
}
