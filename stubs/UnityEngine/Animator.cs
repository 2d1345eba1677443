// Stand-in for the engine's animation: Animator with host-given states and triggers, state machine behaviours, legacy Animation.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly int hash;
        readonly float time;

        internal AnimatorStateInfo(int hash, float time)
        {
            this.hash = hash;
            this.time = time;
        }

        public int fullPathHash { get { return hash; } }
        public float normalizedTime { get { return time; } }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        sealed class State
        {
            internal string name;
            internal float length;
            internal string next;
            internal StateMachineBehaviour[] behaviours;
            internal int hash;
        }

        List<State> states = new List<State>();
        List<KeyValuePair<string, string>> triggers = new List<KeyValuePair<string, string>>();
        [NonSerialized] State current;
        [NonSerialized] float elapsed;
        [NonSerialized] Dictionary<string, bool> bools;

        public static int StringToHash(string name) { return (int)Crc32.Compute(Encoding.UTF8.GetBytes(name)); }

        // The first state added is the entry state.
        public void AddState(string name, float length, string next = null, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { name = name, length = length, next = next, behaviours = behaviours ?? new StateMachineBehaviour[0], hash = StringToHash("Base Layer." + name) });
        }

        public void AddTrigger(string trigger, string state) { triggers.Add(new KeyValuePair<string, string>(trigger, state)); }

        /// <summary>
        /// Unlike Unity, where a trigger is a parameter that a transition consumes on a later
        /// update, this switches state at once and runs the exit and enter callbacks inside the
        /// call; a name with no matching AddTrigger entry does nothing.
        /// </summary>
        public void SetTrigger(string name)
        {
            foreach (KeyValuePair<string, string> t in triggers)
                if (t.Key == name)
                {
                    Enter(Find(t.Value));
                    return;
                }
        }

        public void SetBool(string name, bool value)
        {
            if (bools == null) bools = new Dictionary<string, bool>();
            bools[name] = value;
        }

        public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out bool v) && v; }

        /// <summary>
        /// The layer index is ignored because every state sits on one layer whose hashes use the
        /// Base Layer prefix, whereas Unity reads the requested layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(current); }

        AnimatorStateInfo Info(State s)
        {
            if (s == null) return new AnimatorStateInfo(0, 0);
            return new AnimatorStateInfo(s.hash, s.length > 0 ? elapsed / s.length : 1f);
        }

        State Find(string name) { return states.Find(s => s.name == name); }

        void Enter(State s)
        {
            if (s == null) return;
            State old = current;
            if (old != null)
                foreach (StateMachineBehaviour b in old.behaviours) Guard(() => b.OnStateExit(this, Info(old), 0));
            current = s;
            elapsed = 0;
            foreach (StateMachineBehaviour b in s.behaviours) Guard(() => b.OnStateEnter(this, Info(s), 0));
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Engine.Print("Exception: " + e);
            }
        }

        internal void Tick(float deltaTime)
        {
            if (current == null)
            {
                if (states.Count > 0) Enter(states[0]);
                return;
            }
            elapsed += deltaTime;
            if (current.next != null && elapsed >= current.length) Enter(Find(current.next));
        }
    }

    public class AnimationState
    {
        internal string name;
        internal float length;

        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        List<AnimationState> clips = new List<AnimationState>();
        [NonSerialized] AnimationState playingClip;
        [NonSerialized] float elapsed;

        public void AddClip(string name, float length) { clips.Add(new AnimationState { name = name, length = length }); }

        public bool isPlaying { get { return playingClip != null; } }

        public bool Play() { return clips.Count > 0 && Begin(clips[0]); }
        public bool Play(string animation) { return Begin(this[animation]); }

        public AnimationState this[string name] { get { return clips.Find(c => c.name == name); } }

        bool Begin(AnimationState clip)
        {
            if (clip == null) return false;
            playingClip = clip;
            elapsed = 0;
            return true;
        }

        internal override void AfterCopy()
        {
            for (int i = 0; i < clips.Count; i++)
                clips[i] = new AnimationState { name = clips[i].name, length = clips[i].length, speed = clips[i].speed };
        }

        // A clip plays for its length divided by its speed.
        internal void Tick(float deltaTime)
        {
            if (playingClip == null) return;
            elapsed += deltaTime * playingClip.speed;
            if (elapsed >= playingClip.length) playingClip = null;
        }
    }
}
