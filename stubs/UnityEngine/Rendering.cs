// Stand-in for the Unity engine: cameras, renderers, materials, textures, particles and the
// editor's drawing calls. Nothing is drawn; the values are only kept.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public RenderTexture targetTexture { get; set; }
        public int cullingMask { get; set; } = -1;

        public void Render() { }
    }

    public class Renderer : Component
    {
        public Material[] materials { get; set; } = new Material[0];
        /// <summary>
        /// Independent of materials here; in Unity, reading material gives an instance of the first
        /// entry of materials, and setting it replaces that entry.
        /// </summary>
        public Material material { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        float[] weights = new float[0];

        public Mesh sharedMesh { get; set; } = new Mesh();
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];

        public float GetBlendShapeWeight(int index) => index < weights.Length ? weights[index] : 0;

        public void SetBlendShapeWeight(int index, float value)
        {
            if (index >= weights.Length) System.Array.Resize(ref weights, index + 1);
            weights[index] = value;
        }
    }

    /// <summary>
    /// A mesh without blend shapes.
    /// </summary>
    public class Mesh : Object
    {
        public int blendShapeCount => 0;

        public string GetBlendShapeName(int index) => throw new System.ArgumentOutOfRangeException(nameof(index));

        public int GetBlendShapeIndex(string blendShapeName) => -1;
    }

    public class Material : Object
    {
        /// <summary>
        /// Copies only name, color and shader, while Unity's copy constructor takes every property
        /// of the source.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
        }

        public Color color { get; set; }
        public Shader shader { get; set; }

        /// <summary>
        /// These setters drop the value, unlike Unity, which stores it on the material.
        /// </summary>
        public void SetVector(string name, Color value) { }

        public void SetFloat(string name, float value) { }
    }

    public class Shader : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { }
    }

    public class ParticleSystem : Component
    {
        public MainModule main { get; } = new MainModule();

        public class MainModule
        {
            public MinMaxCurve startSize { get; set; } = 1;
            public bool loop { get; set; }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
    }

    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size) { }

        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Never pressed: there is no inspector.
        /// </summary>
        public static bool Button(string text) => false;
    }

    public static class LayerMask
    {
        /// <summary>
        /// The project's layer settings are not here: every name is unknown (-1), as in Unity.
        /// </summary>
        public static int NameToLayer(string layerName) => -1;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
    }
}
