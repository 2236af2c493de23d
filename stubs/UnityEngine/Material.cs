// Stand-in for UnityEngine.Material (Unity engine): holds the colour that DOFade tweens.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Material source)
        {
            color = source.color;
            name = source.name;
        }

        internal Material()
        {
            color = Color.white;
        }

        public Color color { get; set; }
    }
}
