// Stand-in for the Unity engine's Animator: it runs its controller's states for real. A state plays
// its clip over the clip's length, looping or not; at their times the clip's events call methods of
// the scripts on the Animator's object and its curves switch colliders on and off; the controller
// moves between states on the bool parameters and at the end of a clip that does not loop. Nothing
// is drawn. The host's scene builders give each animated object its controller.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A state of a controller and its clip: length, loop, events, collider windows, transitions.</summary>
	public class AnimatorState
	{
		public readonly string name;
		public float length = 1;
		public bool loop;
		/// <summary>The state to go to when a clip that does not loop ends (null: it stays on its last frame).</summary>
		public string next;
		internal readonly List<Tuple<float, string, object>> events = new List<Tuple<float, string, object>>();
		internal readonly List<Tuple<string, float, float>> boxes = new List<Tuple<string, float, float>>();
		internal readonly List<Tuple<string, bool, string>> transitions = new List<Tuple<string, bool, string>>();

		public AnimatorState(string name) { this.name = name; }

		/// <summary>At this time the clip calls the method on its object's scripts, with the event's argument.</summary>
		public AnimatorState Event(float time, string function, object argument = null)
		{
			// Events of the same time keep the order they were added in.
			int i = events.Count;
			while (i > 0 && events[i - 1].Item1 > time) i--;
			events.Insert(i, Tuple.Create(time, function, argument));
			return this;
		}
		/// <summary>The clip's curve switches on the collider of the child at this path ("" for its own
		/// object) from one time to the other; a window that runs to the clip's end holds on its last
		/// frame. It is off again when the state is left.</summary>
		public AnimatorState Box(string path, float on, float off) { boxes.Add(Tuple.Create(path, on, off)); return this; }
		/// <summary>Goes to that state as soon as the bool parameter has this value.</summary>
		public AnimatorState When(string parameter, bool value, string to) { transitions.Add(Tuple.Create(parameter, value, to)); return this; }
		/// <summary>Goes to that state when the clip ends.</summary>
		public AnimatorState Then(string to) { next = to; return this; }
	}

	/// <summary>The states of an animated kind, the first one added being the entry state.</summary>
	public class RuntimeAnimatorController : Object
	{
		internal readonly Dictionary<string, AnimatorState> states = new Dictionary<string, AnimatorState>();
		internal readonly List<Tuple<string, bool, string>> anyState = new List<Tuple<string, bool, string>>();
		public string entry;

		/// <summary>From any other state, goes to that state as soon as the bool parameter has this value.</summary>
		public void Any(string parameter, bool value, string to) { anyState.Add(Tuple.Create(parameter, value, to)); }

		public AnimatorState State(string name, float length, bool loop = false)
		{
			AnimatorState s = new AnimatorState(name) { length = length, loop = loop };
			states[name] = s;
			if (entry == null) entry = name;
			return s;
		}
		public AnimatorState this[string name] { get { return states.TryGetValue(name, out AnimatorState s) ? s : null; } }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		internal float time, clipLength;
		public bool IsName(string name) { return state == name || (state != null && state.EndsWith("." + name)); }
		public float normalizedTime { get { return clipLength > 0 ? time / clipLength : time; } }
		public float length { get { return clipLength; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		RuntimeAnimatorController controller;
		/// <summary>The state now playing.</summary>
		public string CurrentState { get; private set; }
		AnimatorState state;
		float time;
		int firedEvents, plays;

		/// <summary>A controller with states to run (an empty one, like none, only holds what it is told).</summary>
		bool Runs { get { return controller != null && controller.entry != null; } }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; Rebind(); }
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }

		/// <summary>Play without a time goes on with a state that is playing already.</summary>
		public void Play(string stateName) { if (stateName != CurrentState) Play(stateName, -1, 0); }
		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			AnimatorState next = Runs ? controller[stateName] : null;
			if (Runs && next == null) { Debug.LogWarning("Animator.Play: state '" + stateName + "' could not be found on " + name); return; }
			Enter(stateName, next, normalizedTime * (next?.length ?? 0));
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { state = CurrentState, time = time, clipLength = state?.length ?? 0 };
		}

		/// <summary>As the engine does when the object is switched on: the parameters are cleared and the
		/// entry state plays from its start.</summary>
		internal void Rebind()
		{
			if (!Runs) return;
			parameters.Clear();
			Enter(controller.entry, controller[controller.entry], 0);
		}

		void Enter(string name, AnimatorState next, float at)
		{
			if (state != null) SwitchBoxes(state, -1);
			CurrentState = name;
			state = next;
			time = at;
			firedEvents = 0;
			plays++;
			if (state != null) SwitchBoxes(state, time);
		}

		/// <summary>Sets each collider of the clip on inside its window, off outside it (or when t &lt; 0).</summary>
		void SwitchBoxes(AnimatorState s, float t)
		{
			foreach (Tuple<string, float, float> box in s.boxes)
			{
				Transform target = box.Item1 == "" ? transform : transform.Find(box.Item1);
				if (target == null) continue;
				bool on = t >= 0 && t >= box.Item2 && (t < box.Item3 || box.Item3 >= s.length);
				foreach (Component c in target.GetComponents(typeof(Collider2D)))
					((Collider2D)c).enabled = on;
			}
		}

		/// <summary>One frame of the clip: time moves on, the events passed are sent, the colliders
		/// follow their windows, and a transition whose condition holds is taken.</summary>
		internal void Tick(float deltaTime)
		{
			if (controller == null || state == null) return;
			int play = plays;
			time += deltaTime * speed;
			while (true)
			{
				// The events that this frame passed, up to the clip's end.
				float upTo = Math.Min(time, state.length);
				while (firedEvents < state.events.Count && state.events[firedEvents].Item1 <= upTo)
				{
					Tuple<float, string, object> e = state.events[firedEvents++];
					gameObject.SendMessage(e.Item2, e.Item3, SendMessageOptions.DontRequireReceiver);
					if (play != plays || destroyed || !isActiveAndEnabled) return;
				}
				if (!state.loop || state.length <= 0 || time < state.length) break;
				time -= state.length;
				firedEvents = 0;
			}
			SwitchBoxes(state, Math.Min(time, state.length));
			foreach (Tuple<string, bool, string> tr in controller.anyState)
				if (GetBool(tr.Item1) == tr.Item2 && tr.Item3 != CurrentState) { Play(tr.Item3, -1, 0); return; }
			foreach (Tuple<string, bool, string> tr in state.transitions)
				if (GetBool(tr.Item1) == tr.Item2) { Play(tr.Item3, -1, 0); return; }
			if (!state.loop && time >= state.length && state.next != null) Play(state.next, -1, 0);
		}
	}
}
