/*
 * Reads a purchase response holding the purchase data under "purchase" and its cart under "cart".
 * Either stays null when its key is absent.
 */
#region

using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using JetBrains.Annotations;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class PurchaseResponceContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("purchase")]
        public PurchaseData Purchase { get; set; }

        [JsonProperty("cart")]
        public PurchaseCart Cart { get; set; }

        #endregion
    }
}
