// Stand-ins for Unity's built-in components. Nothing is drawn or heard: each keeps the state that
// the scripts set (state played, clips, materials, particles) so that a run can see it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    /// <summary>A perspective camera (field of view 60), or an orthographic one that sees
    /// orthographicSize world units above and below its centre, over the Screen's size.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.inScene && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Half the view's height at a depth.</summary>
        float HalfHeight(float depth) => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView / 2 * Mathf.Deg2Rad) * depth;
        Vector3 Local(Vector3 p, float depth)
        {
            float h = HalfHeight(depth), aspect = (float)Screen.width / Screen.height;
            return new Vector3((2 * p.x / Screen.width - 1) * h * aspect, (2 * p.y / Screen.height - 1) * h, depth);
        }
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.rotation * Local(pos, 1));
        public Vector3 ScreenToWorldPoint(Vector3 pos) => transform.position + transform.rotation * Local(pos, pos.z);
        /// <summary>Host part: the screen point over a world point, for aiming a click.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(l.z), aspect = (float)Screen.width / Screen.height;
            return new Vector3((l.x / (h * aspect) + 1) * Screen.width / 2, (l.y / h + 1) * Screen.height / 2, l.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];
        bool instanced;

        /// <summary>Hands out a copy of the array, as Unity does.</summary>
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
        public Material[] sharedMaterials => materials;

        /// <summary>The first material, made this renderer's own on first use.</summary>
        public Material material
        {
            get
            {
                if (mats.Length == 0) mats = new[] { new Material() };
                if (!instanced) { mats[0] = new Material(mats[0]); instanced = true; }
                return mats[0];
            }
        }

        internal override Component CloneFor(GameObject owner)
        {
            var c = (Renderer)base.CloneFor(owner);
            c.mats = (Material[])mats.Clone();
            c.instanced = false;
            return c;
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state played last; the triggers set, in order.</summary>
        public string state { get; private set; }
        public List<string> triggers = new List<string>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) => triggers.Add(name);

        internal override Component CloneFor(GameObject owner)
        {
            var c = (Animator)base.CloneFor(owner);
            c.triggers = new List<string>(triggers);
            c.bools = new Dictionary<string, bool>(bools);
            return c;
        }
    }

    /// <summary>The legacy Animation component.</summary>
    public class Animation : Behaviour
    {
        public string played { get; private set; }
        public void Play(string animation) => played = animation;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip started, by Play or PlayOneShot, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void Play() { isPlaying = true; played.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => played.Add(clip);
        public void Stop() => isPlaying = false;

        internal override Component CloneFor(GameObject owner)
        {
            var c = (AudioSource)base.CloneFor(owner);
            c.played = new List<AudioClip>();
            return c;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
        public void Simulate(float t) { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight toward the destination at speed units a second; there
    /// is no navmesh. A disabled agent neither moves nor minds calls, and loses its path.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, stoppingDistance;
        Vector3 target;
        public bool hasPath { get; private set; }
        public Vector3 destination { get => target; set => SetDestination(value); }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0;
        bool Usable => enabled && gameObject.activeInHierarchy;

        public bool SetDestination(Vector3 value)
        {
            if (!Usable) return false;
            target = value;
            return hasPath = true;
        }
        public void ResetPath() { if (Usable) hasPath = false; }
        internal override void EnabledChanged() { if (!enabled) hasPath = false; }

        internal static void MoveAll(float dt)
        {
            foreach (var a in Host.objects.ToArray().SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList())
                if (a.hasPath && a.Usable && !a.destroyed && a.gameObject.inScene)
                    a.transform.position = Vector3.MoveTowards(a.transform.position, a.target, a.speed * dt);
        }
    }
}
