// Stand-in for UnityEngine's runtime services (Time, Input, Debug, Application, PlayerPrefs, Resources, Screen,
// Physics, WWW) and its asset and renderer types (textures, materials, audio, animation, cameras), with the
// behaviour the game needs and nothing drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		static double time_;
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
		public static float fixedDeltaTime { get { return Engine.FrameStep; } }
		public static float time { get { return (float)time_; } }
		internal static double timeAsDouble { get { return time_; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get { return Engine.FrameCount; } }
		internal static void Advance(float step) { time_ += step * timeScale; realtimeSinceStartup += step; }
		internal static void Reset() { time_ = 0; timeScale = 1f; realtimeSinceStartup = 0f; }
	}

	public enum KeyCode { None = 0, Escape = 27, Return = 13, Space = 32, Menu = 319, Home = 278 }

	/// <summary>What the host's commands set: a key or a touch for one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down_ = new HashSet<KeyCode>();
		static bool mouseDown_, mouseUp_;
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return down_.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return down_.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown_; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp_; }
		/// <summary>Presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { down_.Add(key); }
		/// <summary>A touch at a screen point: down on the next frame, up on the one after.</summary>
		public static void Touch(Vector3 screenPoint) { mousePosition = screenPoint; mouseDown_ = true; }
		internal static void EndFrame()
		{
			down_.Clear();
			mouseUp_ = mouseDown_;
			mouseDown_ = false;
		}
		internal static void Reset() { down_.Clear(); mouseDown_ = mouseUp_ = false; mousePosition = Vector3.zero; }
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the host's standard output unless set.</summary>
		public static TextWriter Out = Console.Out;
		public static void Log(object message) { Out.WriteLine(message); }
		public static void LogWarning(object message) { Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Out.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Out.WriteLine("Exception: " + e); }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		/// <summary>Set by Quit; the host program ends when it sees it.</summary>
		public static bool QuitRequested;
		/// <summary>Every URL the game asked to open, in order.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Debug.Log("LoadLevelAsync " + name);
			return Engine.LoadScene(name);
		}
		public static void LoadLevel(string name) { LoadLevelAsync(name); }
		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			QuitRequested = true;
		}
	}

	/// <summary>Kept in a file whose path the setting PLAYERPREFS_PATH gives (playerprefs.txt in the working folder by default).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values_;
		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values_ != null) return values_;
				values_ = new Dictionary<string, string>();
				if (File.Exists(Path))
					foreach (string line in File.ReadAllLines(Path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values_[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
					}
				return values_;
			}
		}
		/// <summary>Forgets what was read, so the next call reads the file again (a new start).</summary>
		public static void Reload() { values_ = null; }
		static void Set(string key, string value)
		{
			Values[key] = value;
			Save();
		}
		public static void Save() { File.WriteAllLines(Path, Values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\n", "\\n"))); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
	}

	/// <summary>The Resources folder copied next to the built program: a TextAsset of name.xml, else a blank picture.</summary>
	public static class Resources
	{
		public static string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string name)
		{
			string file = System.IO.Path.Combine(Folder, name + ".xml");
			if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = name };
			return new Texture2D { name = name };
		}
		public static Object Load(string name, Type type) { return Load(name); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone_ = true }; }
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		/// <summary>The picture's bytes, when it was fetched (nothing is decoded or drawn).</summary>
		public byte[] bytes;
	}
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout;
	}

	public static class GUIUtility
	{
		public static int hotControl;
	}

	/// <summary>Fetches a URL for real over HTTP on a background task.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client_ = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task_;
		public string url { get; }
		public WWW(string url)
		{
			this.url = url;
			task_ = client_.GetByteArrayAsync(url);
		}
		public bool isDone { get { return task_.IsCompleted; } }
		public string error { get { return task_.IsFaulted ? task_.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return task_.IsCompletedSuccessfully ? task_.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return new Texture2D { name = url, bytes = bytes }; } }
		public void Dispose() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material material_;
		public Material material { get { return material_ ?? (material_ = new Material { name = gameObject.name }); } set { material_ = value; } }
	}
	public class LineRenderer : Renderer
	{
		public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
	public class Projector : Behaviour
	{
		public Material material = new Material();
	}
	public class ParticleEmitter : Component
	{
		public bool emit;
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying { get; private set; }
		public AudioClip clip;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
	}
	public class Animation : Behaviour
	{
		public string playing { get; private set; }
		public Animation animation { get { return this; } }
		public bool Play() { return true; }
		public bool Play(string clip) { playing = clip; return true; }
		public void PlayQueued(string clip) { if (playing == null) playing = clip; }
		public void Sample() { }
		public bool IsPlaying(string clip) { return playing == clip; }
		readonly Dictionary<string, AnimationState> states_ = new Dictionary<string, AnimationState>();
		public AnimationState this[string clip] { get { return states_.TryGetValue(clip, out AnimationState s) ? s : states_[clip] = new AnimationState(); } }
	}
	public class AnimationState
	{
		public float length = 1f;
		public float time;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public float aspect = 640f / 960f;
		public static Camera[] allCameras { get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); } }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		/// <summary>
		/// An orthographic camera's ray (the game sets every camera orthographic): from the screen point on the
		/// camera's plane, half the screen's height being orthographicSize world units, along the camera's forward.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 screenPoint)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 onPlane = new Vector3((screenPoint.x - Screen.width / 2f) * unit, (screenPoint.y - Screen.height / 2f) * unit, 0f);
			return new Ray(transform.position + transform.rotation * onPlane, transform.rotation * Vector3.forward);
		}
	}

	public class Collider : Component { }
	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// A plain physics stand-in: an object that has an OnCollisionEnter method is a body of radius BodyRadius; an
	/// "Arrow"-tagged object that comes within that radius of a body calls OnCollisionEnter on both, once.
	/// Raycast hits the nearest body that the ray passes by.
	/// </summary>
	public static class Physics
	{
		/// <summary>A unit's reach on the battlefield's scale (the field's bypass range).</summary>
		public static float BodyRadius = 0.1f;
		static readonly HashSet<(GameObject, GameObject)> touching_ = new HashSet<(GameObject, GameObject)>();

		static readonly Dictionary<Type, bool> isBody_ = new Dictionary<Type, bool>();
		static bool IsBody(Type type)
		{
			if (!isBody_.TryGetValue(type, out bool b)) isBody_[type] = b = Engine.Method(type, "OnCollisionEnter", 1) != null;
			return b;
		}

		static List<GameObject> Bodies()
		{
			var bodies = new List<GameObject>();
			foreach (Type type in Engine.Types)
				if (IsBody(type))
					foreach (Component c in Engine.ExactInstances(type))
					if (c.gameObject.activeInHierarchy && !c.gameObject.CompareTag("Arrow") && !bodies.Contains(c.gameObject)) bodies.Add(c.gameObject);
			return bodies;
		}

		internal static void Step()
		{
			List<GameObject> arrows = Engine.Tagged("Arrow").Where(g => g.activeInHierarchy).ToList();
			if (arrows.Count == 0) { touching_.Clear(); return; }
			List<GameObject> bodies = Bodies();
			touching_.RemoveWhere(p => p.Item1.destroyed_ || p.Item2.destroyed_);
			foreach (GameObject arrow in arrows)
				foreach (GameObject body in bodies)
				{
					if (arrow.destroyed_ || body.destroyed_ || !arrow.activeInHierarchy) break;
					Vector3 d = arrow.transform.position - body.transform.position;
					d.y = 0f;
					var pair = (arrow, body);
					if (d.magnitude > BodyRadius) { touching_.Remove(pair); continue; }
					if (!touching_.Add(pair)) continue;
					body.SendMessage("OnCollisionEnter", new Collision { gameObject = arrow }, SendMessageOptions.DontRequireReceiver);
					if (!arrow.destroyed_) arrow.SendMessage("OnCollisionEnter", new Collision { gameObject = body }, SendMessageOptions.DontRequireReceiver);
				}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default(RaycastHit);
			GameObject best = null;
			float bestT = float.MaxValue;
			foreach (GameObject body in Bodies())
			{
				Vector3 toBody = body.transform.position - ray.origin;
				float t = Vector3.Dot(toBody, ray.direction);
				if (t < 0f || t > distance) continue;
				if ((ray.origin + ray.direction * t - body.transform.position).magnitude > BodyRadius) continue;
				if (t < bestT) { bestT = t; best = body; }
			}
			if (best == null) return false;
			hit = new RaycastHit { collider = best.GetComponent<Collider>() ?? best.AddComponent<Collider>(), point = ray.origin + ray.direction * bestT, distance = bestT };
			return true;
		}
	}
}
