// Stand-in for the Unity engine: only the engine types and members that the game's scripts call.
// It draws and plays nothing. It keeps the scene's objects and runs their frames as the engine does:
// Start once, then Update, OnMouseDown and OnMouseUp, and coroutines. Engine.Frame is the one entry
// that the program in example/ and the tests call to run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {
}

namespace UnityEngine.SocialPlatforms.GameCenter {
}

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static int frame;
		static double time;
		static GameObject pressed;

		/// <summary>
		/// A new start of the program: the old scene, its coroutines and the signed-in user are gone.
		/// </summary>
		public static void Reset(){
			objects.Clear();
			coroutines.Clear();
			pressed = null;
			Social.localUser = new SocialPlatforms.LocalUser();
		}

		/// <summary>
		/// Runs one frame of deltaTime seconds with the pointer at pointer: the mouse messages first,
		/// then Start and Update on the behaviours of active objects, then the coroutines due.
		/// </summary>
		public static void Frame(float deltaTime, Vector3 pointer, bool down, bool held, bool up, bool escape){
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			Input.mousePosition = pointer;
			Input.down = down;
			Input.held = held;
			Input.escapeUp = escape;
			if(down){
				pressed = Physics2D.OverlapPoint(pointer)?.gameObject;
				Send(pressed, "OnMouseDown");
			}
			if(up){
				Send(pressed, "OnMouseUp");
				pressed = null;
			}
			var behaviours = Object.Active<MonoBehaviour>().ToList();
			foreach(var behaviour in behaviours.Where(b => !b.started)){
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach(var behaviour in behaviours){
				Call(behaviour, "Update");
			}
			foreach(var coroutine in coroutines.ToList()){
				if(!coroutine.done && frame >= coroutine.resumeFrame && time >= coroutine.resumeTime){
					Step(coroutine);
				}
			}
		}

		static void Send(GameObject target, string message){
			if(target == null){
				return;
			}
			foreach(var behaviour in target.components.OfType<MonoBehaviour>().ToList()){
				Call(behaviour, message);
			}
		}

		static void Call(MonoBehaviour behaviour, string message){
			if(behaviour.destroyed || !behaviour.gameObject.activeInHierarchy){
				return;
			}
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try{
				method?.Invoke(behaviour, null);
			}catch(TargetInvocationException e){
				Print(e.InnerException);
			}
		}

		static void Print(Exception e){
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine){
			var coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		static void Step(Coroutine coroutine){
			try{
				if(coroutine.routine.MoveNext()){
					coroutine.resumeFrame = frame + 1;
					coroutine.resumeTime = time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
					return;
				}
			}catch(Exception e){
				Print(e);
			}
			StopCoroutines(c => c == coroutine);
		}

		internal static void StopCoroutines(Predicate<Coroutine> match){
			foreach(var coroutine in coroutines.Where(c => match(c))){
				coroutine.done = true;
			}
			coroutines.RemoveAll(match);
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj){
			obj.destroyed = true;
			if(obj is Component component){
				component.gameObject.components.Remove(component);
				Engine.StopCoroutines(c => c.owner == component);
			}
		}

		public static T FindObjectOfType<T>() where T : Object {
			return Active<T>().FirstOrDefault();
		}

		internal static IEnumerable<T> Active<T>(){
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name, GameObject parent = null){
			this.name = name;
			transform = AddComponent<Transform>();
			transform.parent = parent?.transform;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Coroutines of the behaviours that this leaves inactive end, as in the engine.
		/// </summary>
		public void SetActive(bool value){
			activeSelf = value;
			if(!value){
				Engine.StopCoroutines(c => !c.owner.gameObject.activeInHierarchy);
			}
		}

		public T AddComponent<T>() where T : Component, new(){
			var component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>
		/// The first component that is of type, or implements it.
		/// </summary>
		public Component GetComponent(Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine){
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine){
			Engine.StopCoroutines(c => c.owner == this && c.routine == routine);
		}

		public void StopAllCoroutines(){
			Engine.StopCoroutines(c => c.owner == this);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal double resumeTime;
		internal bool done;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public void Rotate(Vector3 eulers){
			rotation.eulerAngles = new Vector3(rotation.eulerAngles.x + eulers.x, rotation.eulerAngles.y + eulers.y, rotation.eulerAngles.z + eulers.z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	/// <summary>
	/// Kept as Euler angles in degrees.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
	}

	public class Sprite : Object {
		public Sprite(string name){
			this.name = name;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Nothing is heard here.
		/// </summary>
		public void Play(){
		}
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class Collider2D : Behaviour {
	}

	public class Camera : Behaviour {
		public static Camera main => FindObjectOfType<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 position){
			return position;
		}
	}

	public static class Physics2D {
		/// <summary>
		/// The collider on an active object whose one-unit box around its position holds point.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point){
			return Object.Active<Collider2D>().FirstOrDefault(c => Math.Abs(c.transform.position.x - point.x) <= 0.5f && Math.Abs(c.transform.position.y - point.y) <= 0.5f);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		internal static bool down, held, escapeUp;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escapeUp;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// max is left out.
		/// </summary>
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}

	public static class Application {
		public static void OpenURL(string url){
			Console.WriteLine("URL opened: " + url);
		}
	}

	/// <summary>
	/// Kept as key=value lines in a file that Save writes and the next start reads. A test sets
	/// path to a file of its own.
	/// </summary>
	public static class PlayerPrefs {
		static string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		public static string path {
			get => _path;
			set { _path = value; values = null; }
		}

		static Dictionary<string, int> Values => values ??= File.Exists(_path)
			? File.ReadAllLines(_path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static void SetInt(string key, int value){
			Values[key] = value;
		}

		public static int GetInt(string key){
			return Values.TryGetValue(key, out var value) ? value : 0;
		}

		public static void Save(){
			File.WriteAllLines(_path, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
