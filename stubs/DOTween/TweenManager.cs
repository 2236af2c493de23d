// Stand-in for DOTween's tween manager (DOTween 1.x): runs the live tweens once a frame from Engine.FrameTick.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static bool s_Subscribed;
        private static int s_Generation;

        // Engine.Reset clears FrameTick's subscribers and the scene, so a new engine generation starts with
        // no tweens and a fresh subscription.
        internal static T Add<T>(T tween) where T : Tween
        {
            if (!s_Subscribed || s_Generation != Engine.Generation)
            {
                s_Tweens.Clear();
                s_Generation = Engine.Generation;
                s_Subscribed = true;
                Engine.FrameTick += Update;
            }
            s_Tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.isActive && ReferenceEquals(tween.target, target))
                {
                    if (complete)
                    {
                        tween.Complete();
                    }
                    else
                    {
                        tween.Kill();
                    }
                    count++;
                }
            }
            s_Tweens.RemoveAll(t => !t.isActive);
            return count;
        }

        // Tweens made during this update (in callbacks) start at the next one.
        private static void Update(float scaledDt, float unscaledDt)
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (!tween.isActive)
                {
                    continue;
                }
                UnityEngine.Object unityTarget = tween.target as UnityEngine.Object;
                if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
                {
                    // The target was destroyed: killed silently.
                    tween.Kill();
                    continue;
                }
                try
                {
                    tween.Advance(scaledDt, unscaledDt);
                }
                catch (Exception e)
                {
                    // A failing callback is logged like a failing script; the other tweens go on.
                    tween.Kill();
                    Engine.LogException(e);
                }
            }
            s_Tweens.RemoveAll(t => !t.isActive);
        }
    }
}
