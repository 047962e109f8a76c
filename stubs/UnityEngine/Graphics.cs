// Stand-in for the Unity engine: what an object draws. Nothing is rendered; the host prints these.
namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder for missing art: only its name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = new Color(1f, 1f, 1f);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f);

        public RectTransform rectTransform => (RectTransform) transform;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene that the host registered under this name is built at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
