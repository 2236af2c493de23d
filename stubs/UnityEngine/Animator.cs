// Stand-in for UnityEngine.Animator (Unity engine): plays controllers loaded from Data/Animators.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// One layer. A state plays for its length; events call a method by name on the components of this
    /// GameObject when the play time crosses their time; a non-looping state that ends moves to its
    /// "next" state; SetTrigger and Play take effect at the next animator update (as in Unity), and
    /// leaving a state calls OnStateExit on its StateMachineBehaviours. The default state restarts
    /// whenever the animator becomes active and enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        // Loops per update that may move between states; a guard against controllers that cycle at no cost.
        private const int MaxSteps = 100;

        private static readonly Dictionary<string, Type> s_BehaviourTypes = new Dictionary<string, Type>();

        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimatorUpdateMode updateMode;

        private float m_Speed = 1f;
        private RuntimeAnimatorController m_BoundController;
        private AnimatorStateData m_State;
        private float m_Time;
        // True until the first advance in a state: events exactly at the start time still fire.
        private bool m_AtEntry;
        // Bumped on every state change, so a pass that called out can see the state was changed under it.
        private int m_Generation;
        private readonly List<PendingPlay> m_Pending = new List<PendingPlay>();
        private readonly Dictionary<string, StateMachineBehaviour[]> m_Behaviours =
            new Dictionary<string, StateMachineBehaviour[]>();

        private struct PendingPlay
        {
            public string state;
            public float normalizedTime;
            // A trigger restarts its target even when it is the current state; Play(name) without a time does not.
            public bool restart;
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void SetTrigger(string name)
        {
            string target;
            RuntimeAnimatorController controller = runtimeAnimatorController;
            if ((object)controller == null || name == null || !controller.triggers.TryGetValue(name, out target))
            {
                return;
            }
            m_Pending.Add(new PendingPlay { state = target, normalizedTime = 0f, restart = true });
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        /// <summary>
        /// Moves to the state at normalizedTime (0..1 of its length) at the next update. Without a time
        /// (negative infinity, as Play(name) passes) the current state is left as it is.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_Pending.Add(new PendingPlay
            {
                state = stateName,
                normalizedTime = normalizedTime,
                restart = !float.IsNegativeInfinity(normalizedTime)
            });
        }

        internal override void OnEngineEnable()
        {
            m_Pending.Clear();
            StartDefault();
        }

        internal override void OnEngineTick(float scaledDt, float unscaledDt)
        {
            Advance(updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDt : scaledDt);
        }

        private void StartDefault()
        {
            m_BoundController = runtimeAnimatorController;
            m_State = (object)m_BoundController == null ? null : m_BoundController.GetState(m_BoundController.defaultState);
            m_Time = 0f;
            m_AtEntry = true;
            m_Generation++;
        }

        private bool IsRunning()
        {
            return this && isActiveAndEnabled;
        }

        private void Advance(float dt)
        {
            if (!ReferenceEquals(m_BoundController, runtimeAnimatorController))
            {
                StartDefault();
            }
            if ((object)m_BoundController == null)
            {
                return;
            }

            int steps = 0;
            while (m_Pending.Count > 0 && steps++ < MaxSteps)
            {
                PendingPlay pending = m_Pending[0];
                m_Pending.RemoveAt(0);
                if (!ApplyPending(pending))
                {
                    return;
                }
            }

            float remaining = dt * m_Speed;
            if (remaining <= 0f)
            {
                return;
            }
            while (m_State != null && steps++ < MaxSteps)
            {
                AnimatorStateData state = m_State;
                int generation = m_Generation;
                float from = m_Time;
                float to = from + remaining;
                float end = state.Length;
                bool atEntry = m_AtEntry;

                if (to < end)
                {
                    m_Time = to;
                    m_AtEntry = false;
                    FireEvents(state, from, to, atEntry, generation);
                    return;
                }
                if (!atEntry && from >= end && !(state.Loop && end > 0f))
                {
                    // Holding at the end of a state with nowhere to go.
                    return;
                }

                // The play time reaches the end of the state within this update.
                remaining = to - end;
                m_Time = end;
                m_AtEntry = false;
                if (!FireEvents(state, from, end, atEntry, generation))
                {
                    return;
                }
                if (state.Loop && end > 0f)
                {
                    m_Time = 0f;
                    m_AtEntry = true;
                    if (remaining <= 0f)
                    {
                        return;
                    }
                    continue;
                }
                AnimatorStateData next = m_BoundController.GetState(state.Next);
                if (next == null)
                {
                    return;
                }
                if (!EnterState(next, 0f))
                {
                    return;
                }
            }
        }

        private bool ApplyPending(PendingPlay pending)
        {
            AnimatorStateData target = m_BoundController.GetState(pending.state);
            if (target == null)
            {
                return true;
            }
            if (!pending.restart && target == m_State)
            {
                return true;
            }
            float normalized = pending.restart ? pending.normalizedTime : 0f;
            float time = normalized * target.Length;
            if (target.Loop && target.Length > 0f)
            {
                time = (normalized - (float)Math.Floor(normalized)) * target.Length;
            }
            else
            {
                time = Math.Max(0f, Math.Min(time, target.Length));
            }
            return EnterState(target, time);
        }

        /// <summary>Makes the state current, then calls OnStateExit of the state left. False when the
        /// callbacks stopped this animator or changed its state.</summary>
        private bool EnterState(AnimatorStateData target, float time)
        {
            AnimatorStateData old = m_State;
            m_State = target;
            m_Time = time;
            m_AtEntry = true;
            int generation = ++m_Generation;
            if (old != null)
            {
                AnimatorStateInfo info = new AnimatorStateInfo();
                foreach (StateMachineBehaviour behaviour in GetBehaviours(old))
                {
                    try
                    {
                        behaviour.OnStateExit(this, info, 0);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("Animator " + name + ": OnStateExit of " + old.Name + " failed: " + e);
                    }
                    if (generation != m_Generation || !IsRunning())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Calls the events with from &lt; time &lt;= to (from &lt;= time when atEntry). False when a
        /// called method stopped this animator or changed its state.</summary>
        private bool FireEvents(AnimatorStateData state, float from, float to, bool atEntry, int generation)
        {
            foreach (AnimatorEventData e in state.Events)
            {
                if (e.Time > to)
                {
                    break;
                }
                if (e.Time < from || (!atEntry && e.Time == from))
                {
                    continue;
                }
                SendEvent(e);
                if (generation != m_Generation || !IsRunning())
                {
                    return false;
                }
            }
            return true;
        }

        private void SendEvent(AnimatorEventData e)
        {
            if (string.IsNullOrEmpty(e.Function))
            {
                return;
            }
            bool received = false;
            foreach (MonoBehaviour component in GetComponents<MonoBehaviour>())
            {
                if (!component)
                {
                    continue;
                }
                Type type = component.GetType();
                MethodInfo method = Engine.FindMethod(type, e.Function, 1) ?? Engine.FindMethod(type, e.Function, 0);
                if (method == null)
                {
                    continue;
                }
                received = true;
                Engine.SendMessage(component, e.Function, method.GetParameters().Length == 1 ? new object[] { e.IntParameter } : new object[0]);
            }
            if (!received && Settings.DebugLog)
            {
                Console.Error.WriteLine("Animator " + name + ": event " + e.Function + " has no receiver");
            }
        }

        private StateMachineBehaviour[] GetBehaviours(AnimatorStateData state)
        {
            StateMachineBehaviour[] behaviours;
            if (m_Behaviours.TryGetValue(state.Name, out behaviours))
            {
                return behaviours;
            }
            List<StateMachineBehaviour> list = new List<StateMachineBehaviour>();
            foreach (string typeName in state.Behaviours)
            {
                Type type = FindBehaviourType(typeName);
                if (type != null)
                {
                    list.Add((StateMachineBehaviour)Activator.CreateInstance(type));
                }
            }
            behaviours = list.ToArray();
            m_Behaviours[state.Name] = behaviours;
            return behaviours;
        }

        private static Type FindBehaviourType(string typeName)
        {
            lock (s_BehaviourTypes)
            {
                Type found;
                if (s_BehaviourTypes.TryGetValue(typeName, out found))
                {
                    return found;
                }
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type type in types)
                    {
                        if (type != null && !type.IsAbstract && typeof(StateMachineBehaviour).IsAssignableFrom(type) &&
                            (type.Name == typeName || type.FullName == typeName))
                        {
                            found = type;
                            break;
                        }
                    }
                    if (found != null)
                    {
                        break;
                    }
                }
                if (found == null)
                {
                    Console.Error.WriteLine("Animator: no StateMachineBehaviour named " + typeName);
                }
                else
                {
                    s_BehaviourTypes[typeName] = found;
                }
                return found;
            }
        }
    }
}
