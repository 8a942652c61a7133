// Stand-in for the game engine's player loop (UnityEngine 3.x): messages, frames, coroutines,
// Instantiate, Destroy and level loading. Engine is the host side: the example and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Level name -> the builder that makes that scene, as the engine would load it.</summary>
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static int ScreenWidth = 1280, ScreenHeight = 800;
		public static bool HasCamera = true;
		public static string DataPath = "", CachePath = "";

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		internal static string pendingLevel;
		static int frame;

		/// <summary>The keyboard the scripts opened, while it is not done.</summary>
		public static TouchScreenKeyboard Keyboard
		{
			get { TouchScreenKeyboard k = TouchScreenKeyboard.current; return k != null && !k.done ? k : null; }
		}

		/// <summary>Every object in the scene, live or not, assets left out.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

		/// <summary>Destroys every object and forgets the assets, the levels and the saved preferences.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear();
			pending.Clear();
			doomed.Clear();
			routines.Clear();
			Levels.Clear();
			Resources.assets.Clear();
			PlayerPrefs.values = null;
			TouchScreenKeyboard.current = null;
			pendingLevel = null;
			Time.time = 0;
			ScreenWidth = 1280;
			ScreenHeight = 800;
			HasCamera = true;
		}

		/// <summary>Runs make as a level builder: Awake and OnEnable wait until it returns.</summary>
		public static void Build(Action make)
		{
			building = true;
			try { make(); }
			finally { building = false; }
			List<MonoBehaviour> woken = pending.ToList();
			pending.Clear();
			Added(woken);
		}

		public static void Step()
		{
			frame++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				if (!Live(b)) continue;
				b.started = true;
				Send(b, "Start", null);
			}
			Send("Update");
			foreach (Coroutine routine in routines.ToList())
			{
				if (!routine.done && routine.Ready(frame)) Advance(routine);
			}
			routines.RemoveAll(r => r.done);
			Send("LateUpdate");
			// OnBecameVisible goes once to each live object that has a Renderer, with no camera or
			// view check, and OnBecameInvisible is never sent. Unity sends it when a camera
			// actually sees the renderer, and again each time it comes back into view.
			foreach (GameObject go in objects.Where(g => Live(g) && !g.visibleSent && g.renderer != null).ToList())
			{
				go.visibleSent = true;
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnBecameVisible", null);
			}
			while (doomed.Count > 0)
			{
				List<GameObject> now = doomed.ToList();
				doomed.Clear();
				now.ForEach(DestroyNow);
			}
			if (pendingLevel != null) LoadLevel();
		}

		static void LoadLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			Action builder;
			if (!Levels.TryGetValue(level, out builder))
			{
				Debug.LogError("Level '" + level + "' is not in this build");
				return;
			}
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
			Console.WriteLine("[level] " + level);
			Build(builder);
		}

		internal static bool Live(GameObject go) { return go.activeSelf && !go.destroyed && !go.asset; }
		static bool Live(MonoBehaviour b) { return Live(b.gameObject) && !b.destroyed && b.enabled && b.awoken; }

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Live(b) && b.started) Send(b, message, null);
			}
		}

		/// <summary>Calls the message on the behaviour, as the engine does: any access, exceptions logged.</summary>
		internal static void Send(MonoBehaviour behaviour, string message, object value)
		{
			MethodInfo method = value == null ? null : FindMethod(behaviour.GetType(), message, 1);
			object[] args = method == null ? null : new[] { value };
			method = method ?? FindMethod(behaviour.GetType(), message, 0);
			if (method == null) return;
			try { method.Invoke(behaviour, args); }
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			}
			return methods[key] = found;
		}

		/// <summary>Logs an exception from a script, as the engine does, and goes on.</summary>
		public static void Fail(Exception e)
		{
			string where = e.TargetSite == null ? "" : " (at " + e.TargetSite.DeclaringType?.Name + "." + e.TargetSite.Name + ")";
			Debug.LogError(e.GetType().Name + ": " + e.Message + where);
		}

		/// <summary>Wakes behaviours that were added: Awake, then OnEnable, when their object is live.</summary>
		internal static void Added(IEnumerable<MonoBehaviour> behaviours)
		{
			if (building)
			{
				pending.AddRange(behaviours);
				return;
			}
			foreach (MonoBehaviour b in behaviours.ToList())
			{
				if (!Live(b.gameObject) || b.awoken || b.destroyed) continue;
				b.awoken = true;
				Send(b, "Awake", null);
				if (b.enabled && Live(b.gameObject)) Send(b, "OnEnable", null);
			}
		}

		internal static void SetActive(List<GameObject> list, bool state)
		{
			List<GameObject> changed = list.Where(g => g.activeSelf != state).ToList();
			changed.ForEach(g => g.activeSelf = state);
			if (building) return;
			foreach (GameObject go in changed.Where(g => !g.asset && !g.destroyed))
			{
				List<MonoBehaviour> behaviours = go.components.OfType<MonoBehaviour>().ToList();
				if (state)
				{
					List<MonoBehaviour> asleep = behaviours.Where(b => !b.awoken).ToList();
					foreach (MonoBehaviour b in behaviours.Except(asleep).Where(b => b.enabled)) Send(b, "OnEnable", null);
					Added(asleep);
					continue;
				}
				foreach (MonoBehaviour b in behaviours)
				{
					if (b.awoken && b.enabled) Send(b, "OnDisable", null);
					b.StopAllCoroutines();
				}
			}
		}

		internal static Object Find(Type type)
		{
			return objects.Where(Live).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		}

		internal static void Destroy(Object obj)
		{
			// A Component passed here dooms its whole GameObject. In Unity, Destroy on a component
			// removes only that component and leaves the object and its other components alive.
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			if (!doomed.Contains(go)) doomed.Add(go);
		}

		static void DestroyNow(GameObject root)
		{
			if (root.destroyed) return;
			foreach (Transform t in root.transform.Tree().ToList())
			{
				GameObject go = t.gameObject;
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
				{
					if (Live(go) && b.awoken && b.enabled) Send(b, "OnDisable", null);
					b.StopAllCoroutines();
				}
				go.destroyed = true;
				objects.Remove(go);
			}
			root.transform.Attach(null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, name = name };
			owner.coroutines.Add(coroutine);
			routines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		static void Advance(Coroutine coroutine)
		{
			bool more;
			try { more = coroutine.routine.MoveNext(); }
			catch (Exception e)
			{
				Fail(e);
				more = false;
			}
			if (!more)
			{
				coroutine.done = true;
				coroutine.owner.coroutines.Remove(coroutine);
				return;
			}
			coroutine.Wait(coroutine.routine.Current, frame);
		}

		/// <summary>Copies an object with its descendants and components, fields as the engine serialises them.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			}
			Added(copy.transform.Tree().SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()));
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.Attach(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialised = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!serialised || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !Serialisable(f.FieldType)) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static bool Serialisable(Type type)
		{
			if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
			if (type.IsArray) return Serialisable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serialisable(type.GetGenericArguments()[0]);
			return type.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			Object reference = value as Object;
			if (!ReferenceEquals(reference, null))
			{
				Object mapped;
				return map.TryGetValue(reference, out mapped) ? mapped : reference;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			object instance = RuntimeHelpers.GetUninitializedObject(value.GetType());
			CopyFields(value, instance, value.GetType(), map);
			return instance;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		object waitFor;
		int resumeFrame;
		float resumeTime;

		internal void Wait(object yielded, int frame)
		{
			waitFor = yielded;
			resumeFrame = frame + 1;
			if (yielded is WaitForSeconds wait) resumeTime = Time.time + wait.seconds;
		}

		internal bool Ready(int frame)
		{
			if (frame < resumeFrame) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeTime - 0.0001f;
			if (waitFor is Coroutine inner) return inner.done;
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
