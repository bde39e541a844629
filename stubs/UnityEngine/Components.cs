// Stand-in for the Unity engine: camera, canvas, 2D bodies and box colliders, the point raycast, sound and art.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize;
    }

    public class Canvas : Behaviour
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    //A box of this size around the object's position
    public class Collider2D : Behaviour
    {
        public Vector2 size;

        internal bool holds(Vector2 p)
        {
            Vector3 c = transform.position;
            return Mathf.Abs(p.x - c.x) * 2 <= size.x && Mathf.Abs(p.y - c.y) * 2 <= size.y;
        }

        internal bool overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Mathf.Abs(a.x - b.x) * 2 < size.x + other.size.x && Mathf.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        //The game casts with no length: the hit is the first enabled collider whose box holds the point
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = engine.live().SelectMany(g => g.components).OfType<Collider2D>().FirstOrDefault(c => c.enabled && c.holds(origin)) };
        }
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private float end;

        public bool isPlaying { get { return Time.time < end; } }

        public void Play()
        {
            end = Time.time + clip.length;
        }
    }
}
