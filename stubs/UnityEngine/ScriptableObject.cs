// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data object outside the scene.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
