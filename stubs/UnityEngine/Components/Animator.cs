// Stand-in for Unity's UnityEngine.Animator, AnimatorStateInfo, StateMachineBehaviour and AnimationEvent (parameters, states, state callbacks).
using System;
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }

        public bool IsName(string name)
        {
            return stateName != null && (name == stateName || name == "Base Layer." + stateName);
        }
    }

    public class AnimationEvent
    {
        public int intParameter;
        public string stringParameter = "";
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
        {
        }
    }

    public class Animator : Behaviour
    {
        internal class State
        {
            public string name;
            public float length = 1f;
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        List<State> states = new List<State>();
        State current;
        float stateTime;
        public float speed = 1f;

        static Animator()
        {
            Host.OnUpdate += Advance;
        }

        internal void AddState(string stateName, float length, params StateMachineBehaviour[] behaviours)
        {
            State s = Find(stateName) ?? new State { name = stateName };
            if (!states.Contains(s))
                states.Add(s);
            s.length = length;
            s.behaviours.AddRange(behaviours);
        }

        State Find(string stateName)
        {
            int dot = stateName.LastIndexOf('.');
            string shortName = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
            return states.Find(s => s.name == shortName);
        }

        T Get<T>(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        /// <summary>
        /// A name the controller does not define is simply stored as a new parameter, here and in
        /// SetBool, unlike Unity, which logs a warning and ignores it.
        /// </summary>
        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return Get<float>(name);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return Get<bool>(name);
        }

        /// <summary>
        /// Always false in this stub, unlike Unity, which returns true while the given layer is in
        /// the middle of a transition.
        /// </summary>
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            if (current != null)
            {
                info.stateName = current.name;
                info.length = current.length;
                info.normalizedTime = current.length > 0f ? stateTime / current.length : 0f;
            }
            return info;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        /// <summary>
        /// In this stub, an unknown state name is added and entered instead of being warned about
        /// and ignored as in Unity, and the layer argument is ignored. The exit and enter callbacks
        /// also run at once, whereas Unity switches state at the animator's next update.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            State next = Find(stateName);
            if (next == null)
            {
                next = new State { name = stateName };
                states.Add(next);
            }
            bool restart = !float.IsNegativeInfinity(normalizedTime);
            if (next == current && !restart)
                return;
            if (current != null)
            {
                AnimatorStateInfo old = GetCurrentAnimatorStateInfo(0);
                foreach (StateMachineBehaviour b in current.behaviours.ToArray())
                {
                    b.OnStateExit(this, old, 0);
                    b.OnStateExit(this, old, 0, default(AnimatorControllerPlayable));
                }
            }
            Enter(next, restart ? normalizedTime * next.length : 0f);
        }

        void Enter(State s, float time)
        {
            current = s;
            stateTime = time;
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            foreach (StateMachineBehaviour b in s.behaviours.ToArray())
            {
                b.OnStateEnter(this, info, 0);
                b.OnStateEnter(this, info, 0, default(AnimatorControllerPlayable));
            }
        }

        static void Advance()
        {
            foreach (Animator a in FindObjectsOfType<Animator>())
            {
                if (!a.isActiveAndEnabled)
                    continue;
                if (a.current == null)
                {
                    if (a.states.Count == 0)
                        continue;
                    a.Enter(a.states[0], 0f);
                }
                a.stateTime += Time.deltaTime * a.speed;
                AnimatorStateInfo info = a.GetCurrentAnimatorStateInfo(0);
                foreach (StateMachineBehaviour b in a.current.behaviours.ToArray())
                {
                    b.OnStateUpdate(a, info, 0);
                    b.OnStateUpdate(a, info, 0, default(AnimatorControllerPlayable));
                }
            }
        }
    }
}
