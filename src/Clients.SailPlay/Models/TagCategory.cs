/*
 * Empty class with no members, so it holds no data.
 */
namespace Clients.SailPlay.Models
{
    public class TagCategory
    {
    }
}
