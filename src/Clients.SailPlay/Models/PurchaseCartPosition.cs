/*
 * Empty class with no members, so it carries no data.
 */
namespace Clients.SailPlay.Models
{
    public class PurchaseCartPosition
    {
    }
}
