/*
 * Reads the "attributes" array into PurchaseAttributeData items. Unlike its sibling responses,
 * this is a mutable ICollection, which Newtonsoft fills as a List.
 */
using System.Collections.Generic;

using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class PurchaseAttributeResponseContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty(PropertyName = "attributes")]
        public ICollection<PurchaseAttributeData> Attributes { get; set; }

        #endregion
    }
}
