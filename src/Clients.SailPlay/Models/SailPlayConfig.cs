/*
 * Holds the primary and secondary server addresses, which the endpoint state service reads through
 * a delegate.
 */
namespace Clients.SailPlay.Models
{
    public class SailPlayConfig
    {
        #region Properties

        public string Server { get; set; }

        public string SecondaryServer { get; set; }

        #endregion
    }
}
