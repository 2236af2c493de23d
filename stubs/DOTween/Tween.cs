// Stand-in for DG.Tweening.Tween and Tweener (DOTween 1.x): a value animated over time by the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;
        internal bool isActive = true;

        internal abstract void Advance(float scaledDt, float unscaledDt);

        // Jumps to the end and completes (an endless tween is only killed).
        internal abstract void Complete();

        // Ends the tween without callbacks.
        internal void Kill()
        {
            isActive = false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCubic:
                    return t * t * t;
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    // A tweener over one value: startup captures the start at its first update, apply sets the value for an
    // eased position from 0 (start) to 1 (end).
    internal sealed class ValueTweener : Tweener
    {
        // Float sums of frame times may fall just short of the duration.
        private const float Epsilon = 0.0001f;

        private readonly Action m_Startup;
        private readonly Action<float> m_Apply;
        private bool m_Started;
        private float m_Elapsed;

        internal ValueTweener(object tweenTarget, float tweenDuration, Action startup, Action<float> apply)
        {
            target = tweenTarget;
            duration = tweenDuration;
            m_Startup = startup;
            m_Apply = apply;
            if (duration <= 0f)
            {
                // A zero-length tween sets its end value at once; its callbacks run at the next update.
                m_Started = true;
                m_Startup();
                m_Apply(1f);
            }
        }

        internal override void Advance(float scaledDt, float unscaledDt)
        {
            float dt = isIndependentUpdate ? unscaledDt : scaledDt;
            if (duration <= 0f)
            {
                Finish();
                return;
            }
            if (dt <= 0f)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                m_Startup();
            }
            m_Elapsed += dt;
            if (loops >= 0 && m_Elapsed >= duration * loops - Epsilon)
            {
                Complete();
                return;
            }
            int loop = (int)(m_Elapsed / duration);
            float position = m_Elapsed - loop * duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                position = duration - position;
            }
            m_Apply(Evaluate(ease, Mathf.Clamp01(position / duration)));
            if (onUpdate != null)
            {
                onUpdate();
            }
        }

        internal override void Complete()
        {
            if (loops < 0)
            {
                Kill();
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                m_Startup();
            }
            bool endsAtStart = loopType == LoopType.Yoyo && loops % 2 == 0;
            m_Apply(Evaluate(ease, endsAtStart ? 0f : 1f));
            Finish();
        }

        private void Finish()
        {
            isActive = false;
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
