// Stand-in for the Unity engine: placeholder until the engine stand-in is written.
namespace UnityEngine
{
    internal static class Placeholder { }
}
namespace UnityEngine.SceneManagement
{
    internal static class Placeholder { }
}
