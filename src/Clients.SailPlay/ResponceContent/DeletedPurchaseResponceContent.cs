/*
 * Reads the id and order number of a deleted purchase; both are strings, and members are marked as
 * set implicitly.
 */
#region

using Clients.SailPlay.Base;

using JetBrains.Annotations;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class DeletedPurchaseResponceContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("order_num")]
        public string OrderNum { get; set; }

        #endregion
    }
}
