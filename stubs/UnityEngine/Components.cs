// Stand-in for Unity's built-in components and assets (renderers, meshes, materials, camera, audio,
// animator, rigidbody, canvas group): they hold their state; nothing is drawn or heard, and a played
// sound is written as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

        /// <summary>The first read gives this renderer its own copy of its material, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        [NonSerialized] bool instanced;

        public Mesh sharedMesh { get { return shared; } set { shared = value; instanced = false; } }

        /// <summary>The first read copies the shared mesh, as in Unity.</summary>
        public Mesh mesh
        {
            get
            {
                if (!instanced) { shared = shared == null ? new Mesh() : shared.Copy(); instanced = true; }
                return shared;
            }
            set { sharedMesh = value; }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];

        internal Mesh Copy()
        {
            return new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), uv = (Vector2[])uv.Clone(), colors = (Color[])colors.Clone(), triangles = (int[])triangles.Clone() };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color { set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }
        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        /// <summary>The sprite's extent in local units.</summary>
        public Bounds bounds { get; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;

        /// <summary>The active camera named "Main Camera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects)
                    if (go.name == "Main Camera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        /// <summary>An orthographic view: the screen's centre is the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            var offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
            return transform.position + transform.rotation * offset;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled && gameObject.activeInHierarchy) Debug.Log("sound: " + clip.name);
        }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class ParticleSystem : Component { }

    public enum ForceMode { Acceleration }

    /// <summary>While not kinematic, the engine's physics step adds gravity and the forces to its velocity and moves it.</summary>
    public class Rigidbody : Component
    {
        bool kinematic;
        public float mass, drag, angularDrag;
        internal Vector3 velocity, acceleration;

        public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) velocity = Vector3.zero; } }

        /// <summary>An acceleration (the one mode the scripts use), applied at the next physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode) { acceleration += force; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public enum TextAnchor { LowerCenter }
}
