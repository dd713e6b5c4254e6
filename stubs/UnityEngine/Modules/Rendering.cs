// Engine stand-in: renderers, particles, lights and render settings (they hold values, draw nothing).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// The bounds here are a zero-size box at the transform's position, unlike Unity, which
        /// gives the world-space box around the drawn mesh.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { m_Materials = new[] { value }; m_Instanced = false; } }
        public Material[] sharedMaterials { get => m_Materials; set { m_Materials = value ?? new Material[0]; m_Instanced = false; } }
        public Material material { get => materials[0]; set { m_Materials = new[] { value }; m_Instanced = true; } }
        public Material[] materials
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material(Shader.Find("Standard")) };
                if (!m_Instanced) { m_Materials = Array.ConvertAll(m_Materials, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }); m_Instanced = true; }
                return m_Materials;
            }
            set { m_Materials = value ?? new Material[0]; m_Instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
        /// <summary>
        /// Here mesh and sharedMesh are one object and start as an empty mesh, unlike Unity, where
        /// reading mesh makes a copy of the shared mesh for this filter.
        /// </summary>
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }
    public class SkinnedMeshRenderer : Renderer
    {
        Mesh m_Mesh;
        // A blank object's renderer holds a blank mesh named after it, as the placeholder's model would have.
        public Mesh sharedMesh { get => m_Mesh ?? (gameObject != null && gameObject.m_Blank ? m_Mesh = new Mesh { name = gameObject.name } : null); set => m_Mesh = value; }
        public Transform[] bones { get; set; } = new Transform[0];
        public bool updateWhenOffscreen { get; set; }
        public void BakeMesh(Mesh mesh)
        {
            if (sharedMesh == null) return;
            // The bake copies the shared mesh's vertices, triangles and uvs as they are, unlike
            // Unity, which writes the mesh in its current skinned pose.
            mesh.vertices = (Vector3[])sharedMesh.vertices.Clone();
            mesh.triangles = (int[])sharedMesh.triangles.Clone();
            mesh.uv = (Vector2[])sharedMesh.uv.Clone();
            mesh.RecalculateBounds();
        }
    }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
    }


    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public void Clear() { }
    }

    public sealed class ParticleSystemRenderer : Renderer { }

    public sealed class ParticleSystem : Component
    {
        double m_StartedAt = -1;
        bool m_Paused;

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem s) { m_System = s; }
            public float duration { get => m_System.m_Duration; set => m_System.m_Duration = value; }
            public bool loop { get => m_System.m_Loop; set => m_System.m_Loop = value; }
        }

        internal float m_Duration = 5f;
        internal bool m_Loop = true;

        public MainModule main => new MainModule(this);
        public float duration => m_Duration;
        public float time { get; set; }
        public bool isStopped => !isPlaying && !m_Paused;
        public bool isPlaying => m_StartedAt >= 0 && !m_Paused && (m_Loop || Time.time - m_StartedAt < m_Duration);

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            // Resuming after a pause keeps the old start time, so for a non-looping system the
            // time spent paused counts toward its duration here; in Unity, playback time stops
            // while paused.
            if (!m_Paused) m_StartedAt = Time.time;
            m_Paused = false;
            if (withChildren) foreach (var p in Children()) p.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_StartedAt = -1; m_Paused = false; if (withChildren) foreach (var p in Children()) p.Stop(false); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop(withChildren);
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { m_Paused = true; if (withChildren) foreach (var p in Children()) p.Pause(false); }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        public void Simulate(float t) => Simulate(t, true, true);
        /// <summary>
        /// Simulate only stores t in this stub; Unity also advances the particles and leaves the
        /// system paused.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { time = t; }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => isPlaying;

        ParticleSystem[] Children()
        {
            var all = GetComponentsInChildren<ParticleSystem>(true);
            return Array.FindAll(all, p => p != this);
        }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public enum LightType { Spot, Directional, Point, Area }
    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers) { this.screenRelativeTransitionHeight = screenRelativeTransitionHeight; this.renderers = renderers; }
    }

    public sealed class LODGroup : Component
    {
        LOD[] m_Lods = new LOD[0];
        public bool enabled { get; set; } = true;
        public LOD[] GetLODs() => (LOD[])m_Lods.Clone();
        public void SetLODs(LOD[] lods) => m_Lods = (LOD[])lods.Clone();
        public void RecalculateBounds() { }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }

    public struct LayerMask
    {
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
        // The project's layer settings have no file here: a name that is not built in takes the next free user layer (8-31) on first look-up.
        static readonly System.Collections.Generic.List<string> s_Names = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_Names)
            {
                int i = s_Names.IndexOf(layerName);
                if (i < 0 && s_Names.Count < 32) { s_Names.Add(layerName); i = s_Names.Count - 1; }
                return i;
            }
        }
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
