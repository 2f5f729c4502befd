// Stand-in for the Unity engine: the built-in components and assets that src/ uses (renderers,
// meshes, materials, audio, text, lights, particles, the camera), holding what is set on them.
// Art is blank: a mesh is a unit cube unless its prefab says otherwise.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts a fixed 60 seconds here; in Unity the length comes from the audio data.
        /// </summary>
        public float length = 60f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;
        public bool loop, isPlaying;
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; time = 0; }
        public AudioClip LastOneShot;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { LastOneShot = clip; }
        /// <summary>Plays the clip on a new object at the position, destroyed when the clip ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    public class Shader : Object
    {
        private static readonly List<string> _ids = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!_ids.Contains(name)) _ids.Add(name);
            return _ids.IndexOf(name);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Material() { }
        /// <summary>
        /// The copy takes the name and the properties set by name or ID but leaves color white;
        /// Unity's copy constructor copies the color too.
        /// </summary>
        public Material(Material source) { name = source.name; _props = new Dictionary<string, object>(source._props); }
        public Color color = Color.white;
        public void SetFloat(string name, float value) { _props[name] = value; }
        /// <summary>
        /// Values set by ID are kept apart from those set by name, so GetFloat and GetVector by
        /// name don't see them; in Unity both reach the same shader property.
        /// </summary>
        public void SetFloat(int id, float value) { _props["#" + id] = value; }
        public void SetVector(string name, Vector4 value) { _props[name] = value; }
        public void SetVector(int id, Vector4 value) { _props["#" + id] = value; }
        public float GetFloat(string name) { object v; return _props.TryGetValue(name, out v) ? (float)v : 0f; }
        public Vector4 GetVector(string name) { object v; return _props.TryGetValue(name, out v) ? (Vector4)v : default(Vector4); }
    }

    public class Mesh : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh = new Mesh();
        /// <summary>
        /// Hands back the shared mesh itself; Unity's mesh property gives the filter its own copy
        /// of the shared mesh on first read.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    /// <summary>World bounds of a local box under a transform: the box of its eight turned corners.</summary>
    internal static class WorldBox
    {
        public static Bounds Of(Transform t, Bounds local)
        {
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale, e = Vector3.Scale(s, local.extents);
            Vector3 ax = q * new Vector3(e.x, 0, 0), ay = q * new Vector3(0, e.y, 0), az = q * new Vector3(0, 0, e.z);
            var extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(t.position + q * Vector3.Scale(s, local.center), extents * 2);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        private Material _own;
        public Material material
        {
            get
            {
                if (_own == null || _own != sharedMaterial && !ReferenceEquals(_own, sharedMaterial)) _own = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                sharedMaterial = _own;
                return _own;
            }
            set { sharedMaterial = _own = value; }
        }
        public Bounds bounds
        {
            get
            {
                var f = GetComponent<MeshFilter>();
                return WorldBox.Of(transform, f != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public enum LightType { Spot, Directional, Point, Area }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float intensity = 1f;
        public Color color = Color.white;
        public static Light[] GetLights(LightType type, int layer)
        {
            // The layer argument is ignored, and lights of the type are returned whatever their
            // layer; Unity filters them by layer.
            return Object.FindObjectsOfType<Light>().Where(l => l.type == type).ToArray();
        }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position, velocity;
            public Color color;
            public float size, rotation, lifetime, startLifetime;
        }

        private Particle[] _particles = new Particle[0];
        public int particleCount { get { return _particles.Length; } }
        public void SetParticles(Particle[] particles, int size) { _particles = particles.Take(size).ToArray(); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        /// <summary>A plain perspective projection from the camera's transform.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = Screen.width / (float)Screen.height;
            float nx = (position.x / Screen.width * 2 - 1) * tan * aspect, ny = (position.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(nx, ny, 1)));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = Screen.width / (float)Screen.height;
            if (Math.Abs(local.z) < 1e-6f) local.z = 1e-6f;
            return new Vector3((local.x / local.z / tan / aspect + 1) / 2 * Screen.width, (local.y / local.z / tan + 1) / 2 * Screen.height, local.z);
        }
    }
}
