/*
 * Reads the SMS code string under "sms_code"; members are marked as set implicitly by
 * deserialization.
 */
#region

using Clients.SailPlay.Base;

using JetBrains.Annotations;

using Newtonsoft.Json;

#endregion

namespace Clients.SailPlay.ResponceContent
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class SmsCodeResponceContent : BaseSailPlayResponceContent
    {
        #region Properties

        [JsonProperty("sms_code")]
        public string SmsCode { get; set; }

        #endregion
    }
}
