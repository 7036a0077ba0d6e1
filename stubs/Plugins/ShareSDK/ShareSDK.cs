// Stand-in for the ShareSDK plug-in (sharing to social networks): the chat view only imports its namespace.
namespace cn.sharesdk.unity3d
{
    internal static class ShareSDKNamespace
    {
    }
}
