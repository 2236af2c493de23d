// Stand-in for UnityEngine.StateMachineBehaviour (Unity engine): a script on an animator state; Animator calls OnStateExit.
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
