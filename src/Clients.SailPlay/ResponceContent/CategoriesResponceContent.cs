/*
 * Reads a response whose "data" array lists tag categories, on top of the shared response content
 * base.
 */
#region

using System.Collections.ObjectModel;
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    public class CategoriesResponceContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("data")]
        public ReadOnlyCollection<TagCategory> Data { get; set; }

        #endregion
    }
}
