// A stand-in for the Unity engine: the UI, scene management and tilemap modules.

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static int sceneCount => 1;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        /// <summary>
        /// An unknown name gives -1, which loads nothing and reports nothing, whereas Unity logs an
        /// error.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = Engine.scenes.FindIndex(s => s.name == sceneName);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.sceneIndex, name = Engine.scenes[Engine.sceneIndex].name };
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TilemapRenderer : Renderer
    {
    }

    public class TilemapCollider2D : Collider2D
    {
    }
}
