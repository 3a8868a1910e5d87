/*
 * Wraps the "result" object of a user attributes response, whose dish lists UserAttributesResult
 * describes.
 */
using Clients.SailPlay.Base;

using JetBrains.Annotations;

using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class UserAttributes : BaseSailPlayResponceContent
    {
        [JsonProperty("result")]
        public UserAttributesResult Result { get; set; }
    }
}
