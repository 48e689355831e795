// Stand-in for the Unity engine and the Android app, as plain state.
global using Rect = System.Drawing.RectangleF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using static System.Reflection.BindingFlags;

namespace UnityEngine {
	public static class Engine {
		public static List<Component> components = new();
		public static List<(MonoBehaviour b, string m, float t)> invokes = new();
		static HashSet<Component> started = new();
		public static void Clear() => (components, invokes, AndroidJavaObject.calls) = (new(), new(), new());

		public static void Frame(float dt){
			Time.time += Time.deltaTime = dt;
			var bs = components.ToList();
			foreach(var b in bs) if(started.Add(b)) b.Call("Start");
			bs.ForEach(b => b.Call("Update"));
			foreach(var i in invokes.Where(i => i.t <= Time.time).ToList()) if(invokes.Remove(i)) i.b.Call(i.m);
			bs.ForEach(b => b.Call("OnGUI"));
			Input.touches.Clear();
		}
	}

	public class GameObject {
		public string name;
		public bool activeSelf = true;

		public GameObject(string n){ name = n; AddComponent<Transform>(); }
		/// <summary>
		/// Unity returns null when nothing matches and skips inactive objects, while this throws on
		/// no match and ignores activeSelf.
		/// </summary>
		public static GameObject Find(string n) => Engine.components.First(c => c.name == n).gameObject;
		/// <summary>
		/// Only the flag changes, and Engine.Frame still updates components of inactive objects,
		/// unlike Unity.
		/// </summary>
		public void SetActive(bool a) => activeSelf = a;
		public T AddComponent<T>() where T : Component, new(){ var c = new T { gameObject = this }; Engine.components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => Engine.components.OfType<T>().FirstOrDefault(c => c.gameObject == this);
		public void SendMessage(string m, object a) => Engine.components.Where(c => c.gameObject == this).ToList().ForEach(c => c.Call(m, a));
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => GetComponent<Transform>();
		public string name => gameObject.name;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal void Call(string m, object a = null){
			var f = GetType().GetMethod(m, Public | NonPublic | Instance);
			f?.Invoke(this, DoNotWrapExceptions, null, f.GetParameters().Length == 0 ? null : [a], null);
		}
	}
	public class MonoBehaviour : Component {
		public void Invoke(string m, float s) => Engine.invokes.Add((this, m, Time.time + s));
		public void CancelInvoke(string m = null) => Engine.invokes.RemoveAll(i => i.b == this && (m ?? i.m) == i.m);
	}

	public record struct Vector2(float x, float y);
	public record struct Vector3(float x, float y, float z);
	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float InverseLerp(float a, float b, float v) => Clamp((v - a) / (b - a), 0, 1);
		public static T Clamp<T>(T v, T min, T max) where T : INumber<T> => v < min ? min : v > max ? max : v;
	}

	public enum TouchPhase { Began }
	public record struct Touch(Vector2 position, TouchPhase phase = 0);
	public static class Input {
		public static Vector3 acceleration;
		public static List<Touch> touches = new();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int i) => touches[i];
	}
	public static class Time { public static float time, deltaTime; }

	public record struct RaycastHit(Transform transform);
	public static class Physics {
		/// <summary>
		/// Tests the point against 2D collider rects instead of casting a ray through 3D colliders.
		/// </summary>
		public static bool Raycast(Vector2 ray, out RaycastHit hit) => (hit = new(Engine.components.OfType<Collider>().FirstOrDefault(c => c.rect.Contains(ray.x, ray.y))?.transform)).transform != null;
	}
	public class Camera : Component { public Vector2 ScreenPointToRay(Vector2 p) => p; }
	public class Collider : Component { public Rect rect; }
	public class Transform : Component { public Vector3 localEulerAngles; }
	public class Animator : Component {
		Dictionary<string, int> ints = new();
		public string state;
		public int GetInteger(string n) => ints.GetValueOrDefault(n);
		public void SetInteger(string n, int v) => ints[n] = v;
		public void Play(string s, int l, float t) => state = s;
	}
	public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; public void Stop() => isPlaying = false; }
	public class Light : Component { public int cullingMask; }
	public class RenderTexture { }
	public class Material { public RenderTexture mainTexture; }
	public class Renderer : Component { public Material material = new(); }
	public static class GUI { public static (Rect, RenderTexture) drawn; public static void DrawTexture(Rect r, RenderTexture t) => drawn = (r, t); }
	public static class QualitySettings { static int level; public static int GetQualityLevel() => level; public static void SetQualityLevel(int l) => level = l; }

	public class AndroidJavaObject : IDisposable {
		public static List<string> calls = new();
		/// <summary>
		/// Records the call as text instead of calling into Java.
		/// </summary>
		public void Call(string m, object a) => calls.Add($"{m}({a})");
		public void Dispose(){ }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string c){ }
		/// <summary>
		/// Ignores the field name and returns a new recording object, whereas Unity reads the named
		/// Java static field.
		/// </summary>
		public T GetStatic<T>(string f) => (T)(object)new AndroidJavaObject();
	}
}
