// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween 1.x): the chained settings the game uses.
namespace DG.Tweening
{
    /// <summary>
    /// Nothing is checked: a null tween throws and a killed one still changes, while DOTween
    /// returns null or inactive tweens untouched.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // loops -1: forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        // true: runs on unscaled time, ignoring Time.timeScale.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }
}
