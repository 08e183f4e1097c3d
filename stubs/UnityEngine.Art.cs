// Stand-in for the Unity engine's art, lights, particles and animator: plain objects that hold the
// values set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture value) ? value : null;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public readonly Renderer renderer = new Renderer();
		public float emissionRate;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Light : Behaviour
	{
		public float intensity;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public struct AnimatorStateInfo
	{
		internal string name;

		public bool IsName(string stateName) => stateName == name;
	}

	/// <summary>Stands in for the animator controller asset too: the scene fills its table of which
	/// state each trigger enters, how long that state lasts before the default state comes back
	/// (0: until another trigger), and the methods sent to this GameObject at its start and end.</summary>
	public class Animator : MonoBehaviour
	{
		class State
		{
			public string name, startEvent, endEvent;
			public float length;
		}

		readonly Dictionary<string, State> transitions = new Dictionary<string, State>();
		public string defaultState;
		State current;
		float elapsed;

		public void AddTransition(string trigger, string state, float length, string startEvent = null, string endEvent = null)
		{
			transitions[trigger] = new State { name = state, length = length, startEvent = startEvent, endEvent = endEvent };
		}

		/// <summary>Taken at once, from any state.</summary>
		public void SetTrigger(string trigger)
		{
			if (!transitions.TryGetValue(trigger, out State state))
				return;
			current = state;
			elapsed = 0;
			if (state.startEvent != null)
				gameObject.SendMessage(state.startEvent);
		}

		/// <summary>Triggers are taken as soon as they are set, so none is left to reset.</summary>
		public void ResetTrigger(string trigger)
		{
		}

		public void Play(string stateName)
		{
			current = new State { name = stateName };
			elapsed = 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { name = current == null ? defaultState : current.name };
		}

		void Update()
		{
			if (current == null || current.length <= 0 || (elapsed += Time.deltaTime) < current.length)
				return;
			State ended = current;
			Play(defaultState);
			if (ended.endEvent != null)
				gameObject.SendMessage(ended.endEvent);
		}

		// Turned off, the engine's animator starts again from its default state.
		void OnDisable()
		{
			Play(defaultState);
		}
	}
}
