// A stand-in for Unity's engine: colliders, bodies, renderers, animation, particles and sound. No physics runs: the host says which colliders touch.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        bool sleeping;

        public Vector2 velocity { get; set; }

        /// <summary>A force over one fixed step of 0.02 s on a mass of 1.</summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * Host.frameSeconds;
        }

        public void Sleep()
        {
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        public bool IsSleeping()
        {
            return sleeping;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, int> integers = new System.Collections.Generic.Dictionary<string, int>();

        public void SetInteger(string parameter, int value)
        {
            integers[parameter] = value;
        }

        public void SetTrigger(string parameter)
        {
            Host.Print("SetTrigger " + parameter + " " + name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Seconds that the clip lasts; the scene sets it.</summary>
        public float clipLength = 0.5f;
        float left;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            Host.Print("Play " + name);
            isPlaying = true;
            left = clipLength;
        }

        public void Stop()
        {
            if (isPlaying)
                Host.Print("Stop " + name);
            isPlaying = false;
        }

        internal void Tick(float seconds)
        {
            left -= seconds;
            if (left <= 0f)
                isPlaying = false;
        }
    }
}
