// Stand-in for the Unity 4 audio, animation, particle, light, camera and terrain components
// (UnityEngine). Nothing is heard or drawn: an AudioSource plays for its clip's length (from Awake
// when set to), an Animation plays a clip for its length (its default clip from Awake when set to)
// and sends the clip's events by name as it passes them, the others only hold their values.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop;
		// Unity's default is true; here a source plays on awake only when the scene says so.
		public bool playOnAwake;
		public float time { get; set; }
		bool playing, paused;
		List<float> oneShots = new List<float>();

		void Awake() {
			if (playOnAwake) Play();
		}

		public bool isPlaying { get { return !paused && (playing || oneShots.Count > 0); } }

		// Play resumes a paused source, else starts the clip from the beginning.
		public void Play() {
			if (paused) {
				paused = false;
				return;
			}
			if (clip == null) return;
			time = 0;
			playing = true;
		}

		public void Pause() {
			if (playing || oneShots.Count > 0) paused = true;
		}

		public void Stop() {
			playing = false;
			paused = false;
			time = 0;
		}

		public void PlayOneShot(AudioClip oneShot) {
			if (oneShot != null) oneShots.Add(oneShot.length);
		}

		internal void Advance(float dt) {
			if (paused) return;
			for (int i = oneShots.Count - 1; i >= 0; i--) {
				oneShots[i] -= dt;
				if (oneShots[i] <= 0) oneShots.RemoveAt(i);
			}
			if (!playing) return;
			time += dt;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length;
			else Stop();
		}
	}

	public class AnimationClip : Object {
		public float length { get; private set; }
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	// A call by name to the animated object's scripts at a time of the clip, with a string.
	public class AnimationEvent {
		public float time;
		public string functionName, stringParameter;
	}

	[System.Serializable]
	public class AnimationState {
		public float speed = 1;
		internal AnimationClip clip;
		internal float time;
		internal bool playing;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		// The default clip plays automatically.
		void Awake() {
			if (clip != null) Play(clip.name);
		}

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }

		public AnimationState this[string name] {
			get {
				AnimationState s;
				return states.TryGetValue(name, out s) ? s : null;
			}
		}

		public bool isPlaying {
			get {
				foreach (AnimationState s in states.Values) if (s.playing) return true;
				return false;
			}
		}

		public bool IsPlaying(string name) {
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play(string animation) {
			AnimationState s = this[animation];
			if (s == null) return false;
			Stop();
			s.playing = true;
			return true;
		}

		public void Blend(string animation, float targetWeight, float fadeLength) {
			AnimationState s = this[animation];
			if (s != null && !s.playing) {
				s.time = 0;
				s.playing = true;
			}
		}

		public void Stop() {
			foreach (AnimationState s in states.Values) {
				s.playing = false;
				s.time = 0;
			}
		}

		internal void Advance(float dt) {
			foreach (AnimationState s in states.Values) {
				if (!s.playing) continue;
				float from = s.time;
				s.time += dt * s.speed;
				bool ended = s.time >= s.clip.length;
				foreach (AnimationEvent e in s.clip.events.ToArray()) {
					if (e.time >= from && (e.time < s.time || ended)) EngineHost.SendMessage(gameObject, e.functionName, e.stringParameter);
				}
				if (ended) {
					s.playing = false;
					s.time = 0;
				}
			}
		}
	}

	public enum ParticleSystemSimulationSpace { Local, World }

	public class ParticleSystem : Component {
		public float emissionRate = 10, startSize = 1;
		public ParticleSystemSimulationSpace simulationSpace;
	}

	public class ParticleEmitter : Component {
		public Vector3 worldVelocity;
		public float minSize = 0.1f, maxSize = 0.1f, maxEmission = 50;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		// The first enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera c in EngineHost.All<Camera>()) if (c.enabledValue && c.tag == "MainCamera") return c;
				return null;
			}
		}
	}

	public class Terrain : Component {
		public float heightmapPixelError = 5, basemapDistance = 1000;
		public bool castShadows = true;
	}
}
