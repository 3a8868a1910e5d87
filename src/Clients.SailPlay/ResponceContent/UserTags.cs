#region

using System.Collections.ObjectModel;
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    public class UserTags : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("events")]
        public ReadOnlyCollection<UserTag> Events { get; set; }

        #endregion
    }
}
