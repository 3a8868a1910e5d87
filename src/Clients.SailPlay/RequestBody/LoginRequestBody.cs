/*
 * Holds the store department id, key and PIN for a login. They are serialized as JSON with
 * snake_case keys, or through ToString as form-style pairs.
 */
using JetBrains.Annotations;

using Newtonsoft.Json;

namespace Clients.SailPlay.RequestBody
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class LoginRequestBody
    {
        public LoginRequestBody(string storeDepartmentId, string storeDepartmentKey, string pinCode)
        {
            StoreDepartmentId = storeDepartmentId;
            StoreDepartmentKey = storeDepartmentKey;
            PinCode = pinCode;
        }

        #region Properties

        [JsonProperty("store_department_id")]
        public string StoreDepartmentId { get; set; }

        [JsonProperty("store_department_key")]
        public string StoreDepartmentKey { get; set; }

        [JsonProperty("pin_code")]
        public string PinCode { get; set; }

        #endregion

        public override string ToString()
        {
            // Joins key=value pairs with &, e.g.
            // store_department_id=1&store_department_key=k&pin_code=0000. A null value leaves
            // nothing after its key.
            return $"store_department_id={StoreDepartmentId}&store_department_key={StoreDepartmentKey}&pin_code={PinCode}";
        }
    }
}
