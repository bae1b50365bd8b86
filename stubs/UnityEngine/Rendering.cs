// Part of the engine stand-in (stubs/UnityEngine): a plain replacement for the Unity engine, not the engine.
// Renderers, materials, meshes, lights, particles, sound, animation and gizmos: no pixels are drawn and
// no sound is played; the state is kept where the scripts and the host can read it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader;
        public Vector2 mainTextureOffset;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) : this(source.shader)
        {
            values = new Dictionary<string, object>(source.values);
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetFloat(string property, float value) { values[property] = value; }
        public void SetVector(string property, Vector4 value) { values[property] = value; }
        public void SetColor(string property, Color value) { values[property] = value; }
        public void SetTexture(string property, Texture value) { values[property] = value; }
        public float GetFloat(string property) { return Get<float>(property); }
        public Vector4 GetVector(string property) { return Get<Vector4>(property); }
        public Color GetColor(string property) { return Get<Color>(property); }
        public Texture GetTexture(string property) { return Get<Texture>(property); }

        T Get<T>(string property)
        {
            object value;
            return values.TryGetValue(property, out value) && value is T ? (T)value : default(T);
        }

        // The shader, the texture offset and every value set on the material.
        public override string ToString()
        {
            return "Material " + (shader == null ? "(no shader)" : shader.name) + "; mainTextureOffset = " + mainTextureOffset + string.Concat(values.OrderBy(v => v.Key, StringComparer.Ordinal)
                .Select(v => "; " + v.Key + " = " + (v.Value is Object ? ((Object)v.Value).name : v.Value)));
        }
    }

    public class Renderer : Behaviour
    {
        Material own;
        public int lightmapIndex = -1;

        // Its own instance.
        public Material material { get { return own ?? (own = new Material((Shader)null)); } }
        public Material[] materials { get { return new[] { material }; } }

        internal override void Copied() { if (own != null) own = new Material(own); }
    }

    public class LineRenderer : Renderer
    {
        // Two positions, as a new line renderer has.
        Vector3[] points = new Vector3[2];
        public bool useWorldSpace = true;
        public Vector3[] positions { get { return (Vector3[])points.Clone(); } }
        public void SetVertexCount(int count) { Array.Resize(ref points, count); }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        int[] tris = new int[0];

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }

        public void Clear() { verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; tris = new int[0]; }

        // Keeps the order.
        public void Optimize() { }

        // From the triangles: each vertex gets the normalized sum of its faces' normals.
        public void RecalculateNormals()
        {
            norms = new Vector3[verts.Length];
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 a = verts[tris[i]];
                Vector3 face = Vector3.Cross(verts[tris[i + 1]] - a, verts[tris[i + 2]] - a);
                for (int k = 0; k < 3; k++) norms[tris[i + k]] += face;
            }
            for (int i = 0; i < norms.Length; i++) norms[i] = norms[i].normalized;
        }
    }

    public class MeshFilter : Component
    {
        Mesh own;
        public Mesh mesh { get { return own ?? (own = new Mesh()); } }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        // No particles are simulated, so there are none to clear.
        public void Clear() { }
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public bool mute;
        public int priority = 128;
        public bool isPlaying { get; private set; }
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false once the
        /// clip has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public float time;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        public AnimationClip clip;

        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

        /// <summary>
        /// The clip argument is ignored and only an empty state is stored under newName, unlike
        /// Unity, which keeps the clip.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Any name is accepted and true is returned, unlike Unity, which returns false when no
        /// clip has that name.
        /// </summary>
        public bool Play(string name) { playing = name; return true; }
        /// <summary>
        /// The named clip takes over at once, unlike Unity, which fades between the clips over
        /// time.
        /// </summary>
        public void CrossFade(string name) { playing = name; }
        public bool IsPlaying(string name) { return playing == name; }
        // Poses are not computed.
        public void Sample() { }

        public override string ToString()
        {
            AnimationState state = playing == null ? null : this[playing];
            return "Animation playing " + (playing ?? "nothing") + (state == null ? "" : " (time " + state.time + ", speed " + state.speed + ")");
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static Color ambientLight;
    }

    // Writes what it draws as a line of text.
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { Console.Out.WriteLine("Gizmos.DrawLine " + from + " " + to + " " + color); }
        public static void DrawCube(Vector3 center, Vector3 size) { Console.Out.WriteLine("Gizmos.DrawCube " + center + " " + size + " " + color); }
    }
}
