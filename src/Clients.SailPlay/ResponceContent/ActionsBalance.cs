/*
 * Reads the "marketing_actions_info" array into MarketingAction items, on top of the shared
 * response content base.
 */
#region

using System.Collections.ObjectModel;
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    public class ActionsBalance : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("marketing_actions_info")]
        public ReadOnlyCollection<MarketingAction> MarketingActionInfo { get; set; }

        #endregion
    }
}
