// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): the state info handed to OnStateExit; the game reads none of it.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }
}
