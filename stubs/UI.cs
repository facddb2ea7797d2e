// Stand-in for the Unity engine's UI and scene loading (UnityEngine.UI, UnityEngine.SceneManagement),
// with only the members that src/ calls. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadLater(sceneBuildIndex);
    }
}
