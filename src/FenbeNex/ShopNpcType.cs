/*
 * Roles a shop NPC can take, with normal as the zero default.
 */
namespace FenbeNex
{
    public enum ShopNpcType
    {
        normal = 0, seller = 1, buyer = 2
    }
}
