// Stand-in for the Unity engine (UnityEngine): Animator with a small state machine, StateMachineBehaviour, Animation.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_FullPathHash;
		internal float m_NormalizedTime;

		public int fullPathHash { get { return m_FullPathHash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// Filled by the host (not Unity API): states with a length in seconds and their behaviours, transitions
	// on a trigger or (trigger null) when the state reaches its end; from "Any" = from every state.
	public class RuntimeAnimatorController : Object
	{
		internal class State
		{
			internal string name;
			internal float length;
			internal StateMachineBehaviour[] behaviours;
		}

		internal class Transition
		{
			internal string from, to, trigger;
		}

		internal List<State> states = new List<State>();
		internal List<Transition> transitions = new List<Transition>();

		public RuntimeAnimatorController(string name) { this.name = name; }

		// The first state added is the default state.
		public RuntimeAnimatorController AddState(string name, float length, params StateMachineBehaviour[] behaviours)
		{
			states.Add(new State { name = name, length = length, behaviours = behaviours ?? new StateMachineBehaviour[0] });
			return this;
		}

		public RuntimeAnimatorController AddTransition(string from, string to, string trigger = null)
		{
			transitions.Add(new Transition { from = from, to = to, trigger = trigger });
			return this;
		}

		internal State Find(string name) { return states.Find(s => s.name == name); }
	}

	// Runs its controller each frame (scaled time); without a controller triggers and bools are only recorded.
	public class Animator : Behaviour
	{
		RuntimeAnimatorController m_Controller;
		HashSet<string> triggers = new HashSet<string>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		RuntimeAnimatorController.State current;
		float stateTime;

		// Host-readable: the last trigger set (not Unity API).
		public string LastTrigger { get; private set; }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set { m_Controller = value; current = null; stateTime = 0f; }
		}

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			return (int)h;
		}

		public void SetTrigger(string name) { triggers.Add(name); LastTrigger = name; }

		public void ResetTrigger(string name) { triggers.Remove(name); }

		/// <summary>
		/// Bools are only stored; no transition here reads them, unlike Unity's transition
		/// conditions.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }

		/// <summary>
		/// The layer index is ignored: the controller has a single layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(); }

		AnimatorStateInfo Info()
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			if (current == null) return info;
			info.m_FullPathHash = StringToHash("Base Layer." + current.name);
			info.m_NormalizedTime = current.length > 0f ? stateTime / current.length : 1f;
			return info;
		}

		internal void Advance(float dt)
		{
			if (Object.IsAlive(m_Controller) == false || m_Controller.states.Count == 0) return;
			if (current == null) Enter(m_Controller.states[0]);
			// Transitions here switch state instantly, and at most one trigger transition and one
			// end-of-state transition are taken per frame; Unity blends over each transition's
			// duration.
			foreach (RuntimeAnimatorController.Transition t in m_Controller.transitions.ToArray()) {
				if (t.trigger == null || !triggers.Contains(t.trigger) || !From(t)) continue;
				triggers.Remove(t.trigger);
				Switch(t.to);
				break;
			}
			if (current == null) return;
			stateTime += dt;
			if (stateTime < current.length) return;
			foreach (RuntimeAnimatorController.Transition t in m_Controller.transitions.ToArray()) {
				if (t.trigger != null || !From(t)) continue;
				Switch(t.to);
				break;
			}
		}

		bool From(RuntimeAnimatorController.Transition t) { return t.from == "Any" || (current != null && t.from == current.name); }

		void Switch(string to)
		{
			RuntimeAnimatorController.State next = m_Controller.Find(to);
			if (next == null) { Debug.LogError("Animator '" + name + "': no state '" + to + "'."); return; }
			if (current != null) {
				AnimatorStateInfo info = Info();
				foreach (StateMachineBehaviour b in current.behaviours) Notify(b, false, info);
			}
			Enter(next);
		}

		void Enter(RuntimeAnimatorController.State state)
		{
			current = state;
			stateTime = 0f;
			AnimatorStateInfo info = Info();
			foreach (StateMachineBehaviour b in state.behaviours) Notify(b, true, info);
		}

		void Notify(StateMachineBehaviour b, bool enter, AnimatorStateInfo info)
		{
			try {
				if (enter) b.OnStateEnter(this, info, 0);
				else b.OnStateExit(this, info, 0);
			} catch (System.Exception e) {
				Engine.LogException(e);
			}
		}

		// As Unity, a disabled Animator starts again from the default state.
		internal override void EngineDisabled()
		{
			current = null;
			stateTime = 0f;
		}

		internal override void OnCloned()
		{
			base.OnCloned();
			triggers = new HashSet<string>();
			bools = new Dictionary<string, bool>(bools);
			current = null;
			stateTime = 0f;
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	// Nothing moves: what is played is recorded.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal List<string> played = new List<string>();

		/// <summary>
		/// An unknown name gives a new state here, where Unity gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get {
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// This always returns true; Unity returns false when no clip of that name exists.
		/// </summary>
		public bool Play(string animation)
		{
			played.Add(animation);
			return true;
		}

		internal override void OnCloned()
		{
			base.OnCloned();
			states = new Dictionary<string, AnimationState>();
			played = new List<string>();
		}
	}
}
