// A stand-in for the Unity engine: the built-in components that the scripts use; none of them draws or plays sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        double startTime;

        public bool isPlaying => playing && (loop || Engine.realtime - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Engine.realtime;
        }
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// Layer and normalizedTime are ignored here, whereas Unity starts the state on that layer
        /// at that point of its length.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
