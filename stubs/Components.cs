// Stand-in for Unity's camera, rendering, UI, audio, animation and 2D physics components: they hold what
// the scripts set, a sound prints its clip's name, a body moves under gravity. No drawing, no animation.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main;
        public Camera() { main = this; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        public void Rebind() { }
        public void SetInteger(string name, int value) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    // Plain physics: moves by its velocity, falls under gravity, stops on the ground (y = 0);
    // sleeps after a step at rest
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        bool sleeping;

        public bool IsSleeping() => sleeping;

        internal void Step()
        {
            sleeping = velocity.magnitude == 0f;
            if (sleeping)
                return;
            velocity.y -= 9.81f * Time.deltaTime;
            Vector3 p = transform.position;
            p.x += velocity.x * Time.deltaTime;
            p.y += velocity.y * Time.deltaTime;
            if (p.y <= 0f)
            {
                p.y = 0f;
                velocity = new Vector2(0f, 0f);
            }
            transform.position = p;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
    }
}
