/*
 * Reads one page of tag categories along with its paging fields: current page, page size, last
 * page and total count. Comparing Page with LastPage tells whether more pages remain.
 */
#region

using System.Collections.ObjectModel;
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    public class CategoryTagsResponceContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("last_page")]
        public int LastPage { get; set; }

        [JsonProperty("per_page")]
        public int PerPage { get; set; }

        [JsonProperty("page")]
        public int Page { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("data")]
        public ReadOnlyCollection<TagCategory> Data { get; set; }

        #endregion
    }
}
