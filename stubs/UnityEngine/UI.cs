// Stand-in for the Unity engine, not Unity itself: the scripts name the UI namespace and use
// nothing in it.
namespace UnityEngine.UI
{
    internal static class Nothing
    {
    }
}
