// Stand-in for UnityEngine.AnimatorUpdateMode (Unity engine): which clock an Animator follows.
namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal,
        AnimatePhysics,
        UnscaledTime
    }
}
