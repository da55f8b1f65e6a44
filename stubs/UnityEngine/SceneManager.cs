// Stand-in for the Unity engine, not Unity itself: scenes by build index, loaded by the host
// at the end of the frame that asks for them.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return Host.activeScene;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pendingScene = sceneBuildIndex;
        }
    }
}
