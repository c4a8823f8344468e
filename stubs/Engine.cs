// Unity engine stand-in (not Unity): the player loop. It wakes objects, calls the script messages by
// name, runs coroutines, steps frames, loads levels through the host's scene builders and copies
// prefabs. The host example and the tests drive it; see ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Real length of one frame; game time advances by it times Time.timeScale.</summary>
		public static float frameLength = 0.02f;
		/// <summary>Builders that create a level's objects, by level name (the host's scenes).</summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>Exceptions thrown by script messages, in order, as Unity's console keeps them.</summary>
		public static readonly List<string> errors = new List<string>();
		/// <summary>Every console line: print output and those exceptions.</summary>
		public static event Action<string> Logged;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> prefabs = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;
		static int building;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
		internal static IEnumerable<GameObject> Prefabs { get { return prefabs.ToArray(); } }

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Takes a hierarchy built by the host out of the scene: it is not found, updated or woken.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren(typeof(Transform)))
			{
				objects.Remove(t.gameObject);
				t.gameObject.isPrefab = true;
			}
			prefabs.Add(root);
			return root;
		}

		/// <summary>Forgets the whole world: objects, prefabs, coroutines, time, input and GUI (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			objects.Clear(); prefabs.Clear(); toDestroy.Clear(); coroutines.Clear(); errors.Clear();
			pendingLevel = null;
			Application.loadedLevelName = null;
			Application.quitRequested = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			Network.Reset();
			QualitySettings.currentLevel = QualityLevel.Good;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Gizmos.spheres.Clear();
		}

		internal static void Log(string line) { Logged?.Invoke(line); }

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
				if (found != null) break;
			}
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a script message if the script has it; an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null || b.destroyed) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Error(b, message, e.InnerException); }
		}

		internal static void Error(MonoBehaviour b, string message, Exception e)
		{
			string line = e.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.Message;
			errors.Add(line);
			Log(line);
		}

		/// <summary>Awake for every script of the object and its children that is alive and not yet awake.</summary>
		internal static void Wake(GameObject go)
		{
			if (building > 0 || go.isPrefab || go.destroyed) return;
			foreach (MonoBehaviour b in go.GetComponentsInChildren(typeof(MonoBehaviour)))
			{
				if (b.awoken) continue;
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (Step(c)) coroutines.Add(c);
			return c;
		}

		static bool Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e) { Error(c.owner, "coroutine", e); return false; }
			c.yieldFrame = Time.frameCount;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}

		static List<MonoBehaviour> Running()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.enabled && b.awoken && !b.destroyed) list.Add(b);
			}
			return list;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Running())
			{
				if (!b.started || !b.enabled) continue;
				if (message == "OnGUI") GUI.BeginScript();
				Call(b, message);
			}
		}

		/// <summary>One frame: network messages, Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, end of frame.</summary>
		public static void Frame()
		{
			Time.Advance(frameLength);
			Network.Poll();
			foreach (MonoBehaviour b in Running())
			{
				if (b.started || !b.enabled) continue;
				b.started = true;
				Call(b, "Start");
			}
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (c.yieldFrame >= Time.frameCount || Time.time < c.resumeAt) continue;
				if (!Step(c)) coroutines.Remove(c);
			}
			Each("LateUpdate");
			GUI.BeginFrame();
			Each("OnGUI");
			GUI.EndFrame();
			EndOfFrame();
			Input.EndFrame();
		}

		internal static void Destroy(Object obj)
		{
			if (obj) toDestroy.Add(obj);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		static void EndOfFrame()
		{
			foreach (Object obj in toDestroy.ToArray())
			{
				if (obj is GameObject go)
				{
					MarkDestroyed(go);
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				}
				else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
				else obj.destroyed = true;
			}
			toDestroy.Clear();
			objects.RemoveAll(go => go.destroyed);
			if (pendingLevel != null) LoadNow();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Loads a level: all but the kept objects go, the host's builder makes the new ones,
		/// scene NetworkViews are numbered in creation order, then every new object wakes.</summary>
		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			if (!levels.TryGetValue(name, out Action build)) { Log("Level '" + name + "' couldn't be loaded"); return; }
			Application.isLoadingLevel = true;
			foreach (GameObject go in objects) if (!go.transform.root.gameObject.keepOnLoad) MarkDestroyed(go);
			objects.RemoveAll(go => go.destroyed);
			prefabs.Clear();
			int before = objects.Count;
			Application.loadedLevelName = name;
			building++;
			try { build(); } finally { building--; }
			List<GameObject> created = objects.GetRange(before, objects.Count - before);
			Network.NumberSceneViews(created);
			foreach (GameObject go in created) Wake(go);
			Application.isLoadingLevel = false;
		}

		/// <summary>Copies a hierarchy with every component's fields; fields that point inside the
		/// original point to the copy's counterparts. The copy is named "(Clone)" and woken.</summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Action<GameObject> beforeWake)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try { copy = CloneHierarchy(source, map); }
			finally { building--; }
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			beforeWake?.Invoke(copy);
			Wake(copy);
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.m_Parent = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Material m) return new Material(m);
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array a)
			{
				var copyArray = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copyArray.SetValue(Remap(a.GetValue(i), map), i);
				return copyArray;
			}
			return value;
		}
	}
}
