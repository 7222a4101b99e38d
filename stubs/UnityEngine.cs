// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI). Unity does not
// run here: this holds only what src/ calls, plus the least that example/ needs to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		public Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components)
				if (component is T found) return found;
			return null;
		}

		/// <summary>The object itself first, then its children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				found = found ?? child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Calls the method on each MonoBehaviour of this object that has it, private ones too.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component component in components.ToArray())
				(component as MonoBehaviour)?.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		static readonly List<(double at, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();

		internal void Call(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>Runs the method once, after so many seconds of game time.</summary>
		public void Invoke(string methodName, float time) { invokes.Add((Time.time + time, this, methodName)); }

		/// <summary>For the host: a scene load destroys the old objects, and their Invokes with them.</summary>
		public static void CancelAllInvokes() { invokes.Clear(); }

		internal static void RunDueInvokes() {
			foreach (var due in invokes.FindAll(i => i.at <= Time.time + 1e-4)) {
				invokes.Remove(due);
				due.target.Call(due.method, null);
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		internal static double time;

		/// <summary>For the host: a frame of dt seconds; game time moves by dt times timeScale, then due Invokes run.</summary>
		public static void Step(float dt) {
			time += dt * timeScale;
			MonoBehaviour.RunDueInvokes();
		}
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		/// <summary>What LookAt last turned it to, kept so the host can show it.</summary>
		public Transform facing { get; private set; }

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void LookAt(Transform target) { facing = target; }

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		/// <summary>The max is excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs {
		static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>For the host, which shows them: every key in order.</summary>
		public static IEnumerable<KeyValuePair<string, int>> All { get { return values; } }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine("Debug.Log: " + message); }
	}

	public static class Application {
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		/// <summary>No sound device here: plays nothing.</summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour { }
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Collider : Component { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class TerrainData : Object {
		public Vector3 size;
	}

	public class Terrain : Behaviour {
		public float basemapDistance;
		public TerrainData terrainData;
		public Terrain leftNeighbor { get; private set; }
		public Terrain topNeighbor { get; private set; }
		public Terrain rightNeighbor { get; private set; }
		public Terrain bottomNeighbor { get; private set; }

		public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom) {
			leftNeighbor = left;
			topNeighbor = top;
			rightNeighbor = right;
			bottomNeighbor = bottom;
		}

		/// <summary>Nothing is drawn here, so there is nothing to push.</summary>
		public void Flush() { }
	}

	public class ExecuteInEditModeAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene the game asked for; the host loads it at the end of the frame and clears this.</summary>
		public static string pendingScene;

		public static void LoadScene(string sceneName) { pendingScene = sceneName; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color;
	}

	public class Image : Behaviour {
		public Color color;
		public Sprite sprite;
	}

	public class Button : Behaviour { }
}
