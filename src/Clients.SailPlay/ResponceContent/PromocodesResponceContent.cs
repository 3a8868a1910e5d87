/*
 * Reads the "promocodes" array into Promocode items. A missing key leaves Promocodes null rather
 * than empty.
 */
#region

using System.Collections.ObjectModel;
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    public class PromocodesResponceContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("promocodes")]
        public ReadOnlyCollection<Promocode> Promocodes { get; set; }

        #endregion
    }
}
