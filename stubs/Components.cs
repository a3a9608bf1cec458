// Stand-in for the Unity engine's built-in components: 2D physics, camera, animator, renderers and
// the rendering enums. Plain state, no rendering and no animation.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 abs = new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), 1);
                return new Bounds(transform.position + Vector3.Scale(offset, scale), Vector3.Scale(size, abs));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    // Stands in as a box of its size.
    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime / mass;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
            return new Vector3((position.x - c.x) / width + 0.5f, (position.y - c.y) / height + 0.5f, position.z - c.z);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    // Records the parameters; a trigger counts how often it was set.
    public class Animator : Behaviour
    {
        [System.NonSerialized] public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [System.NonSerialized] public readonly Dictionary<string, int> triggers = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetTrigger(string name) => triggers[name] = triggers.GetValueOrDefault(name) + 1;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public ShadowCastingMode shadowCastingMode;
        public bool receiveShadows;
        public Material material, sharedMaterial;
        public Material[] materials, sharedMaterials;
        public int lightmapIndex, realtimeLightmapIndex;
        public Vector4 lightmapScaleOffset, realtimeLightmapScaleOffset;
        public MotionVectorGenerationMode motionVectorGenerationMode;
        public LightProbeUsage lightProbeUsage;
        public GameObject lightProbeProxyVolumeOverride;
        public Transform probeAnchor;
        public ReflectionProbeUsage reflectionProbeUsage;
        public string sortingLayerName;
        public int sortingLayerID, sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth, endWidth, widthMultiplier;
        public Color startColor, endColor;
        public Gradient colorGradient = new Gradient();
        public bool useWorldSpace, loop;
        public int numCornerVertices, numCapVertices;
        public LineTextureMode textureMode;
        public LineAlignment alignment;

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = System.Math.Min(positions.Length, points.Length);
            System.Array.Copy(points, positions, n);
            return n;
        }

        public void SetPositions(Vector3[] positions) => System.Array.Copy(positions, points, System.Math.Min(positions.Length, points.Length));
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    [System.Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8
    }

    public enum LineTextureMode { Stretch, Tile }
    public enum LineAlignment { View, TransformZ }
    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum LightProbeUsage { Off, BlendProbes, UseProxyVolume }
    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}
