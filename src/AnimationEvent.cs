/// <summary>
/// Message ids that animation events send through AnimationEventSystem. hideComplete is the 2 that
/// every "Out" animation ends with. In the global namespace it hides UnityEngine.AnimationEvent.
/// </summary>
public static class AnimationEvent
{
    public const int showComplete = 1;
    public const int hideComplete = 2;
}
