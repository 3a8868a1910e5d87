/*
 * Empty abstract base class for response content, declaring no members.
 */
namespace Clients.SailPlay.Base
{
    public abstract class BaseSailPlayResponceContent
    {
    }
}
