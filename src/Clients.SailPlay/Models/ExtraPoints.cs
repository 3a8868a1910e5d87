/*
 * Wraps the "points_delta" decimal; the attribute marks its members as set implicitly.
 */
using JetBrains.Annotations;

using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class ExtraPoints
    {
        [JsonProperty("points_delta")]
        public decimal PointsDelta { get; set; }
    }
}
