// Stand-in for Unity's UnityEngine.Experimental.Director.AnimatorControllerPlayable (StateMachineBehaviour callback argument).
namespace UnityEngine.Experimental.Director
{
    public sealed class AnimatorControllerPlayable
    {
    }
}
