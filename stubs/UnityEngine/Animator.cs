// Stand-in for UnityEngine.Animator, RuntimeAnimatorController, AnimatorStateInfo, StateMachineBehaviour and AvatarIKGoal (Unity engine): parameters for real; a bool or trigger named like a state enters it, its events are sent as time passes, it is left after its length; OnAnimatorIK each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float stateLength;
        internal float stateTime;

        public bool IsName(string name)
        {
            return stateName != null && (name == stateName || name == "Base Layer." + stateName);
        }

        public float length { get { return stateLength; } }
        /// <summary>
        /// Here stateTime wraps at the end of a looping state, so normalizedTime stays below 1; in
        /// Unity its integer part counts the loops done.
        /// </summary>
        public float normalizedTime { get { return stateLength > 0f && !float.IsInfinity(stateLength) ? stateTime / stateLength : 0f; } }
    }

    /// <summary>There are no asset files: the host declares the states and their events in code. Its behaviours are shared by the animators that use it.</summary>
    public class RuntimeAnimatorController : Object
    {
        public class StateEvent
        {
            public float time;
            public string functionName;
            public string stringParameter;
        }

        public class State
        {
            public string name;
            public float length;
            /// <summary>A looping state starts over after its length instead of being left.</summary>
            public bool loop;
            /// <summary>The state entered when this one is left (none: the animator rests).</summary>
            public string next;
            /// <summary>The sub-state machine holding the state; entering or leaving it calls OnStateMachineEnter/Exit.</summary>
            public string machine;
            public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            public readonly List<StateEvent> events = new List<StateEvent>();
        }

        public readonly List<State> states = new List<State>();
        /// <summary>The state entered when the animator first runs with this controller (none: it rests until a bool or trigger is set).</summary>
        public string defaultState;

        /// <summary>Host: declares a state; a length of float.PositiveInfinity never ends.</summary>
        public State AddState(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            State s = new State { name = name, length = length };
            s.behaviours.AddRange(behaviours);
            states.Add(s);
            return s;
        }

        /// <summary>Host: an animation event of a state, sent with SendMessage when the state's time reaches it.</summary>
        public void AddEvent(string state, float time, string method, string stringParameter)
        {
            State s = FindState(state);
            if (s == null) throw new ArgumentException("No state named " + state);
            s.events.Add(new StateEvent { time = time, functionName = method, stringParameter = stringParameter });
        }

        public State FindState(string name)
        {
            foreach (State s in states) if (s.name == name) return s;
            return null;
        }
    }

    public class Animator : Behaviour
    {
        private static readonly List<Animator> all = new List<Animator>();

        static Animator() { EngineLoop.Updated += Tick; }

        public Animator() { all.Add(this); }

        [SerializeField] private RuntimeAnimatorController m_Controller;
        public float speed = 1f;

        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        private readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();
        private RuntimeAnimatorController.State current;
        private float stateTime;
        private string pending;
        private bool started;

        /// <summary>Assigning (even the same controller again) resets the parameters and the state.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                parameters.Clear();
                triggers.Clear();
                current = null;
                stateTime = 0f;
                pending = null;
                started = false;
            }
        }

        /// <summary>
        /// Here the hash is string.GetHashCode, which need not equal Unity's value for the same
        /// name nor stay the same between runs.
        /// </summary>
        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            if (value) Request(name);
        }

        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            triggers.Add(name);
            Request(name);
        }

        public void ResetTrigger(string name) { parameters[name] = false; triggers.Remove(name); }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }

        /// <summary>
        /// layerIndex is ignored here, so every index returns the one state this animator tracks.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(current); }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikWeights[goal] = Mathf.Clamp01(value); }
        public float GetIKPositionWeight(AvatarIKGoal goal) { float w; return ikWeights.TryGetValue(goal, out w) ? w : 0f; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 p; return ikPositions.TryGetValue(goal, out p) ? p : Vector3.zero; }

        private AnimatorStateInfo Info(RuntimeAnimatorController.State s)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            if (s == null) return info;
            info.stateName = s.name;
            info.stateLength = s.length;
            info.stateTime = stateTime;
            return info;
        }

        private bool Running { get { return !destroyed && gameObject != null && isActiveAndEnabled && m_Controller != null; } }

        // A bool or trigger named like a state enters it: at once when the animator runs, else when it next does.
        private void Request(string name)
        {
            if (m_Controller == null || m_Controller.FindState(name) == null) return;
            if (current != null && current.name == name) { Consume(name); return; }
            pending = name;
            if (!Running) return;
            Begin();
            EnterPending();
        }

        private void Consume(string name)
        {
            if (triggers.Remove(name)) parameters[name] = false;
        }

        // The controller's default state is entered first, when the animator first runs.
        private void Begin()
        {
            if (started) return;
            started = true;
            RuntimeAnimatorController.State s = m_Controller.defaultState != null ? m_Controller.FindState(m_Controller.defaultState) : null;
            if (s != null) Enter(s);
        }

        // A request whose bool was set back to false before the animator ran is dropped.
        private void EnterPending()
        {
            string name = pending;
            pending = null;
            object v;
            if (name == null || (parameters.TryGetValue(name, out v) && v is bool && !(bool)v)) return;
            RuntimeAnimatorController.State s = m_Controller.FindState(name);
            if (s == null || s == current) return;
            Consume(name);
            Enter(s);
        }

        /// <summary>
        /// States switch at once here, with none of the transition time or blending between old and
        /// new state that Unity's transitions have.
        /// </summary>
        private void Enter(RuntimeAnimatorController.State next)
        {
            RuntimeAnimatorController.State old = current;
            if (old != null) Leave(old, next);
            current = next;
            stateTime = 0f;
            if (next == null) return;
            if (next.machine != null && (old == null || old.machine != next.machine))
                foreach (StateMachineBehaviour b in next.behaviours.ToArray()) b.OnStateMachineEnter(this, StringToHash(next.machine));
            AnimatorStateInfo info = Info(next);
            // StateMachineBehaviour callbacks always get layer 0 here.
            foreach (StateMachineBehaviour b in next.behaviours.ToArray()) b.OnStateEnter(this, info, 0);
        }

        private void Leave(RuntimeAnimatorController.State old, RuntimeAnimatorController.State next)
        {
            AnimatorStateInfo info = Info(old);
            current = null;
            foreach (StateMachineBehaviour b in old.behaviours.ToArray()) b.OnStateExit(this, info, 0);
            if (old.machine != null && (next == null || next.machine != old.machine))
                foreach (StateMachineBehaviour b in old.behaviours.ToArray()) b.OnStateMachineExit(this, StringToHash(old.machine));
        }

        private static void Tick()
        {
            foreach (Animator a in all.ToArray())
            {
                if (a.destroyed) { all.Remove(a); continue; }
                if (a.Running) a.Advance(Time.deltaTime * a.speed);
            }
        }

        private void Advance(float dt)
        {
            Begin();
            if (pending != null) EnterPending();
            RuntimeAnimatorController.State s = current;
            if (s == null) return;
            float t0 = stateTime, t1 = t0 + dt;
            bool ends = t1 >= s.length;
            bool wraps = ends && s.loop && s.length > 0f;
            stateTime = wraps ? t1 % s.length : t1;
            foreach (RuntimeAnimatorController.StateEvent e in s.events.ToArray())
            {
                bool due = e.time >= t0 && (e.time < t1 || (ends && !wraps && e.time <= s.length));
                if (wraps && e.time < stateTime) due = true;
                if (!due) continue;
                gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.RequireReceiver);
                if (current != s || !Running) return;
            }
            if (ends && !wraps)
            {
                Enter(s.next != null ? m_Controller.FindState(s.next) : null);
                return;
            }
            AnimatorStateInfo info = Info(s);
            foreach (StateMachineBehaviour b in s.behaviours.ToArray())
            {
                b.OnStateUpdate(this, info, 0);
                if (current != s) return;
            }
            foreach (StateMachineBehaviour b in s.behaviours.ToArray()) b.OnStateIK(this, info, 0);
            // OnAnimatorIK goes to every active script on each frame here, always with layer 0;
            // Unity sends it only for layers with IK Pass enabled.
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
                if (!mb.destroyed && mb.isActiveAndEnabled) Messages.Send(mb, "OnAnimatorIK", 0, true);
        }
    }
}
