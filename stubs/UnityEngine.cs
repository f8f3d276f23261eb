// A plain stand-in for the Unity engine, which is not on these machines and is not rebuilt: only the
// members that src/, stubs/ and the example call, and the engine's part that lets the scripts run:
// a frame loop, input that a host sets for a frame, and a GUI that records what each frame draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Only a null reference converts to false here, while Unity also gives false for an object
	/// that has been destroyed.
	/// </summary>
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		public bool active = true;
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2})"); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	// Held as its Euler angles in degrees, each kept within 0..360.
	public struct Quaternion
	{
		/// <summary>
		/// A plain field of Euler angles, each wrapped into 0..360, where Unity's Quaternion stores
		/// x, y, z and w and derives eulerAngles from them; so a default Quaternion here is no
		/// rotation, while Unity's all-zero one is not the identity.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		}

		static float Wrap(float angle) { angle %= 360; return angle < 0 ? angle + 360 : angle; }

		// Turns about z, then x, then y, as the engine does.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double x = q.eulerAngles.x * Math.PI / 180, y = q.eulerAngles.y * Math.PI / 180, z = q.eulerAngles.z * Math.PI / 180;
			double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);
			double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x), z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);
			return new Vector3((float)(x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float)y2, (float)(z2 * Math.Cos(y) - x1 * Math.Sin(y)));
		}

		public override string ToString() { return eulerAngles.ToString(); }
	}

	public struct Matrix4x4
	{
		Vector3 position, scale;
		Quaternion rotation;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { position = position, rotation = rotation, scale = scale };
		}

		public Vector3 MultiplyPoint3x4(Vector3 point) { return rotation * Vector3.Scale(point, scale) + position; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp(t, 0, 1);
			t = -2 * t * t * t + 3 * t * t;
			return to * t + from * (1 - t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public override string ToString() { return FormattableString.Invariant($"({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {width}, {height})"); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 and read-only, so every frame lasts the same time; in Unity deltaTime is
		/// measured anew each frame.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
		public static float time;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, where Unity reports the real screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		// This stand-in has the one scene that the example lays out.
		public static int levelCount = 1;
		// Scenes are not written: the level asked for is recorded.
		public static string levelAsked;

		public static void LoadLevel(string name) { levelAsked = name; }
	}

	public enum KeyCode { Space, Plus, Minus, Alpha1, Alpha2, Alpha3, Alpha4, Alpha9, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	// The host sets what is pressed and held for a frame; the frame clears it when it ends.
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

		/// <summary>
		/// The button number is ignored, so every button reads the one held state; Unity tells
		/// buttons 0, 1 and 2 apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return mouseHeld; }

		/// <summary>
		/// An axis that the host has not set reads 0 here, where Unity throws an ArgumentException
		/// for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float value; return axes.TryGetValue(axisName, out value) ? value : 0; }

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void Clear()
		{
			keysDown.Clear();
			keysHeld.Clear();
			mouseDown = mouseHeld = false;
			axes.Clear();
			touches = new Touch[0];
		}
	}

	public class Texture2D : Object { }

	public class GUISkin : Object { }

	public class Material : Object
	{
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static Material skybox;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission, maxEmission;
	}

	// Records each control that a frame draws, with its screen rect through the matrix; Button is true
	// on a click inside that rect, RepeatButton while the mouse is held there.
	public static class GUI
	{
		public static int depth;
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static readonly List<string> drawn = new List<string>();

		public static void Box(Rect position, Texture2D image) { Draw("Box", position, image.name); }

		public static void Label(Rect position, Texture2D image) { Draw("Label", position, image.name); }

		public static void Label(Rect position, string text) { Draw("Label", position, "\"" + text + "\""); }

		/// <summary>
		/// True on the frame the mouse goes down inside the rect; Unity's GUI.Button reports the
		/// click when the mouse is released over the button.
		/// </summary>
		public static bool Button(Rect position, Texture2D image) { return Draw("Button", position, image.name) && Input.mouseDown; }

		public static bool RepeatButton(Rect position, Texture2D image) { return Draw("RepeatButton", position, image.name) && Input.mouseHeld; }

		public static bool RepeatButton(Rect position, string text)
		{
			return Draw("RepeatButton", position, text == "" ? "skin " + skin.name : "\"" + text + "\"") && Input.mouseHeld;
		}

		static bool Draw(string kind, Rect position, string content)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
			var shown = new Rect((float)Math.Round(Math.Min(a.x, b.x)), (float)Math.Round(Math.Min(a.y, b.y)), (float)Math.Round(Math.Abs(b.x - a.x)), (float)Math.Round(Math.Abs(b.y - a.y)));
			drawn.Add(kind + " " + content + " at " + shown + " depth " + depth);
			float mouseX = Input.mousePosition.x, mouseY = Screen.height - Input.mousePosition.y;
			return mouseX >= shown.x && mouseX < shown.x + shown.width && mouseY >= shown.y && mouseY < shown.y + shown.height;
		}
	}

	// The engine's part: runs the frames over the scene's objects and the coroutines.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			Time.frameCount = 0;
			Time.time = 0;
			Input.Clear();
			Application.levelAsked = null;
		}

		// Runs up to the routine's next yield; it goes on after WaitForSeconds' time, or next frame.
		internal static void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				var wait = routine.Current as WaitForSeconds;
				coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait != null ? wait.seconds : Time.deltaTime / 2)));
			}
		}

		// One frame: Start once before a behaviour's first message, Update, coroutines, LateUpdate,
		// OnGUI, on enabled behaviours of active objects. A picked object gets OnMouseDown first.
		public static void Frame(GameObject picked = null)
		{
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			if (picked)
				foreach (var behaviour in Behaviours(picked)) Send(behaviour, "OnMouseDown");
			foreach (var behaviour in Behaviours(null)) Send(behaviour, "Update");
			foreach (var coroutine in coroutines.ToList())
				if (Time.time + 0.001f >= coroutine.Value)
				{
					coroutines.Remove(coroutine);
					Run(() => StartCoroutine(coroutine.Key));
				}
			foreach (var behaviour in Behaviours(null)) Send(behaviour, "LateUpdate");
			GUI.drawn.Clear();
			foreach (var behaviour in Behaviours(null))
			{
				GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), new Quaternion(), Vector3.one);
				GUI.depth = 0;
				Send(behaviour, "OnGUI");
			}
			Input.Clear();
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject only)
		{
			foreach (var gameObject in only != null ? new List<GameObject> { only } : objects.ToList())
				foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
					if (behaviour.enabled && gameObject.active)
					{
						if (!behaviour.started)
						{
							behaviour.started = true;
							Send(behaviour, "Start");
						}
						yield return behaviour;
					}
		}

		// Found by name as the engine does; one that returns an IEnumerator runs as a coroutine. An
		// exception is logged and the frame goes on, as in the engine.
		static void Send(MonoBehaviour behaviour, string message)
		{
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				Run(() => { var routine = method.Invoke(behaviour, null) as IEnumerator; if (routine != null) StartCoroutine(routine); });
		}

		static void Run(Action action)
		{
			try { action(); }
			catch (Exception e) { Console.Error.WriteLine((e.InnerException ?? e).ToString()); }
		}
	}
}
