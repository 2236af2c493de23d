// Stand-in for UnityEngine.Font (Unity engine): a named font; nothing is rendered.
namespace UnityEngine
{
    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }
}
