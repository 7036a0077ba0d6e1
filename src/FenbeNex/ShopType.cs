/*
 * Two kinds of shop, seed at 0 and restaurant at 1.
 */
namespace FenbeNex
{
    public enum ShopType
    {
        seed = 0,
        restaurant = 1,
    }
}
