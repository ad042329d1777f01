// Stand-in for Unity's UnityEngine.Material (engine not rebuilt): holds its shader and colour.
namespace UnityEngine
{
    /// <summary>Material placeholder holding its values.</summary>
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
        }
    }
}
