/*
 * Reads a login response holding a token string and an enabled flag. A missing "enabled" key
 * leaves the flag false.
 */
using Clients.SailPlay.Base;

using JetBrains.Annotations;

using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class LoginResponceContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        #endregion
    }
}
