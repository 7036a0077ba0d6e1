/*
 * Food kinds with a single member, Cola, at 0.
 */
namespace WelvoNor
{
    public enum FoodsType
    {
        Cola = 0,
    }
}
