// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, ParticleSystemRenderer, Material, Shader and RenderTexture (Unity engine): plain holders of their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        public Material sharedMaterial;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
        private Material instance;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>Nothing is drawn: an enabled renderer on an active object counts as seen.</summary>
        public virtual bool isVisible { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }

        /// <summary>The renderer's own copy of its shared material, made on first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial != null && sharedMaterial != instance)
                {
                    instance = new Material(sharedMaterial);
                    instance.name = sharedMaterial.name + " (Instance)";
                    sharedMaterial = instance;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer
    {
        /// <summary>Seen while its particle system plays.</summary>
        public override bool isVisible
        {
            get
            {
                ParticleSystem ps = GetComponent<ParticleSystem>();
                return base.isVisible && (ps == null || ps.isPlaying);
            }
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        /// <summary>Every shader name is known here.</summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!found.TryGetValue(name, out s) || s == null) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            name = source.name;
        }
    }

    public class RenderTexture : Texture
    {
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }
}
