// Stand-in for the Unity engine: UnityEngine.AI and UnityEngine.Diagnostics are imported by some
// scripts that use none of their types. These empty markers only make the namespaces exist.
namespace UnityEngine.AI
{
    static class Marker
    {
    }
}

namespace UnityEngine.Diagnostics
{
    static class Marker
    {
    }
}
