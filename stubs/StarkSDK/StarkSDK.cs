// Stand-in for the StarkSDK package: the scripts name its namespace in a using line and call nothing in it.
namespace StarkSDKSpace
{
    // A namespace is seen from another assembly only through a type in it.
    internal static class StarkSDKNamespace { }
}
