// Stand-in for the game engine: assets (materials, textures, clips) and the parts that use them
// (renderer, camera, particles, audio, animation). There is no art: nothing is drawn or heard, but
// every part keeps the state the scripts read back.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Texture GetTexture(string propertyName)
		{
			return m_Textures.TryGetValue(propertyName, out Texture t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			m_Textures[propertyName] = value;
		}

		public void SetFloat(string propertyName, float value)
		{
			m_Floats[propertyName] = value;
		}
	}

	public class Renderer : Component
	{
		private Material m_Material;

		public Material material
		{
			get { return m_Material ?? (m_Material = new Material { name = name }); }
			set { m_Material = value; }
		}

		internal override void CopyFrom(Component original)
		{
			m_Material = ((Renderer)original).m_Material;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first enabled camera of the scene.
		/// </summary>
		public static Camera main
		{
			get { return Scene.Objects.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isActiveAndEnabled); }
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioSource : Behaviour
	{
		// Clips have no data, so a clip that does not loop plays for this long.
		private const float ClipLength = 1f;
		private float m_PlayedFor;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			m_PlayedFor = 0f;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		private void Update()
		{
			m_PlayedFor += Time.deltaTime;
			if (isPlaying && !loop && m_PlayedFor >= ClipLength)
				isPlaying = false;
		}

		internal override void CopyFrom(Component original)
		{
			base.CopyFrom(original);
			AudioSource a = (AudioSource)original;
			clip = a.clip;
			volume = a.volume;
			loop = a.loop;
		}
	}

	public sealed class AnimationState
	{
		// There is no art: every clip lasts one second at speed 1.
		internal const float ClipLength = 1f;

		public float speed = 1f;
		internal float m_Time;
		internal bool m_Playing;

		public string name { get; internal set; }
	}

	/// <summary>
	/// Clips are made on first use; a playing clip runs for its length scaled by its speed, then
	/// stops and the next queued clip starts.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		private readonly Queue<string> m_Queue = new Queue<string>();

		public AnimationState this[string name]
		{
			get
			{
				if (!m_States.TryGetValue(name, out AnimationState state))
				{
					state = new AnimationState { name = name };
					m_States.Add(name, state);
				}
				return state;
			}
		}

		public bool isPlaying
		{
			get { return m_States.Values.Any(s => s.m_Playing); }
		}

		public bool IsPlaying(string name)
		{
			return m_States.TryGetValue(name, out AnimationState state) && state.m_Playing;
		}

		/// <summary>
		/// Stops the other clips and plays this one from where it is.
		/// </summary>
		public bool Play(string name)
		{
			m_Queue.Clear();
			foreach (AnimationState other in m_States.Values)
				other.m_Playing = false;
			AnimationState state = this[name];
			if (state.m_Time >= AnimationState.ClipLength)
				state.m_Time = 0f;
			state.m_Playing = true;
			return true;
		}

		public void CrossFade(string name)
		{
			Play(name);
		}

		public AnimationState PlayQueued(string name)
		{
			if (isPlaying)
				m_Queue.Enqueue(name);
			else
				Play(name);
			return this[name];
		}

		public void Rewind(string name)
		{
			this[name].m_Time = 0f;
		}

		public void Stop()
		{
			m_Queue.Clear();
			foreach (AnimationState state in m_States.Values)
			{
				state.m_Playing = false;
				state.m_Time = 0f;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.Values.ToList().GetEnumerator();
		}

		private void Update()
		{
			foreach (AnimationState state in m_States.Values.Where(s => s.m_Playing).ToList())
			{
				state.m_Time += Time.deltaTime * state.speed;
				if (state.m_Time >= AnimationState.ClipLength)
				{
					state.m_Playing = false;
					if (m_Queue.Count > 0)
						Play(m_Queue.Dequeue());
				}
			}
		}
	}
}
