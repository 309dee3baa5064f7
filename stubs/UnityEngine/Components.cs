// Stand-in for the Unity engine's built-in components: they hold what the scripts set, and render or simulate nothing.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force / mass * 0.02f;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
