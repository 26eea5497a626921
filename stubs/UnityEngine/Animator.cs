// Stand-in for Unity's Animator and StateMachineBehaviour (parameters and current state only): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string name;
		/// <summary>
		/// Compares only the bare state name here; Unity's IsName also accepts the full path with
		/// the layer name.
		/// </summary>
		public bool IsName(string name) { return this.name == name; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
		AnimatorStateInfo state;

		public Vector3 bodyPosition, deltaPosition, rootPosition;
		public Quaternion bodyRotation = Quaternion.identity, deltaRotation = Quaternion.identity, rootRotation = Quaternion.identity;

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
		/// <summary>
		/// layerIndex is ignored and all layers share one state here; Unity keeps a current state
		/// for each layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return state; }

		// Host hook: b gets OnStateEnter/Update/Exit for state stateName.
		public void AddBehaviour(string stateName, StateMachineBehaviour b)
		{
			if (!behaviours.ContainsKey(stateName)) behaviours[stateName] = new List<StateMachineBehaviour>();
			behaviours[stateName].Add(b);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			if (stateName == state.name && float.IsNegativeInfinity(normalizedTime)) return;
			Send(b => b.OnStateExit(this, state, 0));
			state.name = stateName;
			Send(b => b.OnStateEnter(this, state, 0));
		}

		void Update() { Send(b => b.OnStateUpdate(this, state, 0)); }

		void Send(System.Action<StateMachineBehaviour> call)
		{
			List<StateMachineBehaviour> list;
			if (state.name == null || !behaviours.TryGetValue(state.name, out list)) return;
			foreach (var b in list.ToArray()) call(b);
		}
	}
}
