// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. Nothing is drawn: cameras, renderers, materials, meshes, textures and particles only hold
// the values the scripts set and read.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // A plain projection: 100 pixels a world unit around the screen centre, ignoring rotation.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - c.x) * 100f,
                Screen.height / 2f + (position.y - c.y) * 100f, position.z - c.z);
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Texture : Object { }

    public sealed class Sprite : Object
    {
        public Texture texture { get; set; }
    }

    public class Material : Object
    {
        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Vector2 mainTextureOffset { get; set; }
    }

    // Each renderer has its own material (a copied renderer gets a copy of it).
    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;
        public Material material { get => mat ??= new Material(); set => mat = value; }

        internal override void AfterCopy(Component source)
        {
            if (mat is not null) mat = new Material(mat);
        }
    }

    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];

        // Copies in and out, as in Unity.
        public Vector3[] vertices
        {
            get => (Vector3[])verts.Clone();
            set => verts = value is null ? new Vector3[0] : (Vector3[])value.Clone();
        }

        // Nothing to recompute without drawing.
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    // mesh gives the filter its own copy of the shared mesh the first time it is read.
    public class MeshFilter : Component
    {
        Mesh shared;
        [NoCopy] bool own;

        public Mesh sharedMesh
        {
            get => shared;
            set
            {
                shared = value;
                own = false;
            }
        }

        public Mesh mesh
        {
            get
            {
                if (!own) shared = shared is null ? new Mesh() : new Mesh { name = shared.name, vertices = shared.vertices };
                own = true;
                return shared;
            }
            set
            {
                shared = value;
                own = true;
            }
        }
    }

    public class MeshCollider : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
