// Stand-in for the Unity engine's built-in components, UI, navigation, yield instruction and
// attributes that src/ uses. Not the engine and no physics, audio or rendering: each keeps the
// state its callers set, for the host side to read. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        // The sums of what was applied; nothing simulates them.
        public Vector3 addedForce { get; private set; }
        public Vector3 addedTorque { get; private set; }

        public void AddForce(Vector3 force)
        {
            addedForce += force;
        }

        public void AddTorque(Vector3 torque)
        {
            addedTorque += torque;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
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

    public class ParticleSystem : Component
    {
        public bool isStopped { get; private set; }

        public void Stop()
        {
            isStopped = true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class YieldInstruction
    {
    }

    // Counts scaled time, so it never ends while Time.timeScale is 0.
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
        public float maxValue { get; set; } = 1f;
    }
}

namespace UnityEngine.AI
{
    // Moves its transform straight toward the destination at speed units a second.
    public class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        bool hasDestination;

        public float speed { get; set; } = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        // Run each frame by the host like a script's Update.
        void Update()
        {
            float left = Vector3.Distance(transform.position, destination);
            float step = speed * Time.deltaTime;
            if (!hasDestination || left == 0f)
            {
                return;
            }
            transform.position = step >= left ? destination : transform.position + (destination - transform.position) * (step / left);
        }
    }
}
