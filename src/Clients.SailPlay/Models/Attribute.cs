/*
 * Holds a JSON attribute: its string values under "vals" and its type under "type".
 */
using System.Collections.ObjectModel;

using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    public class Attribute
    {
        [JsonProperty("vals")]
        public ReadOnlyCollection<string> Vals { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
