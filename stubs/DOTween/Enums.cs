// Stand-in for DG.Tweening's enums and TweenCallback (DOTween 1.x): only the values the game uses.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    // OutQuad is DOTween's default ease.
    public enum Ease
    {
        Linear,
        OutQuad,
        InCubic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    // Fast: the shortest way to the end angles.
    public enum RotateMode
    {
        Fast
    }
}
