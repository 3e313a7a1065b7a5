// Stand-in for the engine's Animator (UnityEngine): no clips or state graph; it remembers the state played on each layer and parameters.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		string stateName;
		float time;

		internal AnimatorStateInfo(string stateName, float normalizedTime) { this.stateName = stateName; time = normalizedTime; }

		/// True for the state last played on the layer, by its name or "Layer.name" path.
		public bool IsName(string name)
		{
			if (stateName == null || name == null) return false;
			return name == stateName || name.EndsWith("." + stateName);
		}

		public float normalizedTime { get { return time; } }
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		// Runtime state, not serialized: a copy made by Instantiate starts with none, as in the engine.
		Dictionary<int, string> layerState;
		Dictionary<int, float> layerTime;
		Dictionary<string, object> parameters;

		/// A stable hash of the name (FNV-1a); the name is remembered so a state played by hash keeps its name.
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			int hash = (int)h;
			lock (names) names[hash] = name;
			return hash;
		}

		/// Plays the state on the layer (-1: the base layer) from normalizedTime (negative infinity: from 0).
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			if (layerState == null) { layerState = new Dictionary<int, string>(); layerTime = new Dictionary<int, float>(); }
			if (layer < 0) layer = 0;
			layerState[layer] = stateName;
			layerTime[layer] = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			string name;
			lock (names) names.TryGetValue(stateNameHash, out name);
			Play(name ?? stateNameHash.ToString(), layer, normalizedTime);
		}

		/// No blending is drawn: the state becomes current at once.
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Play(stateName, layer, normalizedTime);
		}

		/// Sets the trigger parameter; with no state graph no transition follows from it.
		public void SetTrigger(string name) { SetParameter(name, true); }
		public void SetTrigger(int id)
		{
			string name;
			lock (names) names.TryGetValue(id, out name);
			SetParameter(name ?? id.ToString(), true);
		}

		void SetParameter(string name, object value)
		{
			if (parameters == null) parameters = new Dictionary<string, object>();
			parameters[name] = value;
		}

		// There are no clips to blend, so a layer's weight acts on nothing.
		public void SetLayerWeight(int layerIndex, float weight) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string name = null;
			float t = 0f;
			if (layerState != null && layerState.TryGetValue(layerIndex, out name)) t = layerTime[layerIndex];
			return new AnimatorStateInfo(name, t);
		}
	}
}
