/*
 * Three kinds of transport failure: timeout, name resolution and connection.
 */
namespace Clients.SailPlay.Enums
{
    public enum SailPlayFailureReason
    {
        Timeout,
        Dns,
        Connection
    }
}
