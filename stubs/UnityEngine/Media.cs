// Stand-in for the Unity engine (not Unity's code): animation, sound and particles. Nothing is drawn
// or heard; each keeps what the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        // One animation event, set by the host: EventMethod is called on the object's scripts
        // EventTime seconds after the object starts, as a clip's event does.
        public string EventMethod;
        public float EventTime;
        float elapsed;
        bool fired;

        public void SetInteger(string name, int value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;

        void Update()
        {
            elapsed += Time.deltaTime;
            if (EventMethod == null || fired || elapsed < EventTime) return;
            fired = true;
            foreach (var c in gameObject.components.ToArray()) Host.Call(c, EventMethod);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        // How many times Play was called.
        public int Plays;

        public void Play() => Plays++;
    }

    public class ParticleSystem : Component
    {
        // Seconds that the particles play after the object is made, set by the host.
        public float Duration = 1;
        readonly float made = Time.realtimeSinceStartup;

        public bool isPlaying => Time.realtimeSinceStartup < made + Duration;
    }
}
