// Unity engine stand-in: the player loop (scene objects, lifecycle messages, coroutines, Invoke, Destroy, level loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every scene object, running coroutine, pending Invoke and delayed Destroy in static
	/// lists, and drives them one frame per Step. Each Step runs Start for newly woken scripts,
	/// then Update, due Invokes, ready coroutines, LateUpdate, built-in component updates and due
	/// destroys, then a pending level load and the end of the input frame. Message methods are
	/// found by reflection and cached per type and name, and exceptions they throw are logged, not
	/// rethrown. Activity changes record each object's activeInHierarchy before and after the
	/// change, then send OnDisable, or Awake and OnEnable, to the objects that flipped.
	/// </summary>
	internal static class Engine
	{
		const float Epsilon = 1e-4f;
		const int NetworkWait = 10000;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
		internal static string pendingLevel;

		sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static List<GameObject> SceneObjects() { return objects; }

		// ---- the frame ----

		internal static void Step()
		{
			Time.frameCount++;
			// Each frame advances game time by the fixed Time.frameLength scaled by timeScale, not
			// by measured real time as in Unity, so repeated runs take the same time steps.
			Time.deltaTime = Time.frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			ForEachBehaviour("Update");
			RunInvokes();
			ResumeCoroutines();
			ForEachBehaviour("LateUpdate");
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && !(c is Behaviour b && !b.enabled))
							Guard(() => c.EngineUpdate(Time.deltaTime));
			RunDestroys();
			if (pendingLevel != null)
				LoadLevel();
			Input.EndFrame();
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour m && m.awoken && !m.started && m.enabled && !m.destroyed && go.activeInHierarchy)
						{
							m.started = true;
							any = true;
							if (Call(m, "Start") is IEnumerator e)
								StartCoroutine(m, e);
						}
			}
		}

		static void ForEachBehaviour(string message)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && m.started && m.enabled && !m.destroyed && go.activeInHierarchy)
						Call(m, message);
		}

		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// ---- messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			if (!methods.TryGetValue(key, out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
							list.Add(mi);
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		// Calls a parameterless message method (private too); returns what it returned.
		internal static object Call(MonoBehaviour m, string name)
		{
			foreach (MethodInfo mi in Methods(m.GetType(), name))
				if (mi.GetParameters().Length == 0)
					return Invoke(m, mi, null);
			return null;
		}

		// Calls a method by name with one argument or none, as SendMessage, Invoke and StartCoroutine(string) do.
		internal static object CallByName(MonoBehaviour m, string name, object value, bool allowArgument, out bool found)
		{
			found = false;
			MethodInfo none = null;
			foreach (MethodInfo mi in Methods(m.GetType(), name))
			{
				ParameterInfo[] ps = mi.GetParameters();
				if (ps.Length == 0)
					none = none ?? mi;
				else if (allowArgument && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					found = true;
					return Invoke(m, mi, new[] { value });
				}
			}
			if (none == null)
				return null;
			found = true;
			return Invoke(m, none, null);
		}

		static object Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
		{
			try
			{
				return mi.Invoke(m, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed)
				{
					CallByName(m, name, value, true, out bool found);
					received |= found;
				}
			return received;
		}

		// An application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every active, enabled script.
		internal static void SendToAll(string name, object value)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour m && m.awoken && m.enabled && !m.destroyed)
							CallByName(m, name, value, value != null, out _);
		}

		// ---- lifecycle ----

		// Awake (once) and OnEnable of a component whose object is active.
		internal static void Awaken(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour mb)
					Call(mb, "Awake");
			}
			if (c is MonoBehaviour m && m.enabled && !m.enableCalled && !m.destroyed && m.go.activeInHierarchy)
			{
				m.enableCalled = true;
				Call(m, "OnEnable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour m))
				return;
			if (m.enabled && !m.enableCalled)
			{
				m.enableCalled = true;
				Call(m, "OnEnable");
			}
			else if (!m.enabled && m.enableCalled)
			{
				m.enableCalled = false;
				Call(m, "OnDisable");
			}
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m)
				{
					StopCoroutines(m);
					if (m.enableCalled)
					{
						m.enableCalled = false;
						Call(m, "OnDisable");
					}
				}
		}

		static void Enable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && go.activeInHierarchy)
					Awaken(c);
		}

		internal static void Tree(Transform t, List<GameObject> list)
		{
			list.Add(t.go);
			foreach (Transform c in t.children)
				Tree(c, list);
		}

		// Runs a change of active flags, parents or asset state, then sends OnEnable/OnDisable (and a
		// first Awake) to the objects whose activity it changed.
		internal static void ChangeActivity(GameObject root, Action change) { ChangeActivity(new[] { root }, change); }

		internal static void ChangeActivity(IList<GameObject> roots, Action change)
		{
			var list = new List<GameObject>();
			foreach (GameObject r in roots)
				Tree(r.transform, list);
			var was = new bool[list.Count];
			for (int i = 0; i < list.Count; i++)
				was[i] = list[i].activeInHierarchy;
			change();
			for (int i = 0; i < list.Count; i++)
			{
				bool now = list[i].activeInHierarchy;
				if (was[i] && !now)
					Disable(list[i]);
				else if (!was[i] && now)
					Enable(list[i]);
			}
		}

		// Puts objects built as assets (a view, a clone) into the scene: registered first, then woken.
		internal static void Adopt(IList<GameObject> roots)
		{
			ChangeActivity(roots, () =>
			{
				var list = new List<GameObject>();
				foreach (GameObject r in roots)
					Tree(r.transform, list);
				foreach (GameObject go in list)
				{
					go.isAsset = false;
					Register(go);
				}
			});
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void RunDestroys()
		{
			foreach (var d in destroys.ToArray())
				if (Time.time + Epsilon >= d.Value)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
				DestroyObject(go);
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c)
				DestroyComponent(c);
			else
				obj.destroyed = true;
		}

		static void DestroyObject(GameObject root)
		{
			var list = new List<GameObject>();
			Tree(root.transform, list);
			foreach (GameObject go in list)
				if (go.activeInHierarchy)
					Disable(go);
			foreach (GameObject go in list)
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
			foreach (GameObject go in list)
			{
				go.destroyed = true;
				objects.Remove(go);
			}
			Transform parent = root.transform.parent;
			if (parent != null)
				parent.children.Remove(root.transform);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c is MonoBehaviour m)
			{
				StopCoroutines(m);
				CancelInvoke(m, null);
				if (m.enableCalled)
				{
					m.enableCalled = false;
					Call(m, "OnDisable");
				}
				if (m.awoken)
					Call(m, "OnDestroy");
			}
			c.destroyed = true;
			if (!(c is Transform))
				c.go.components.Remove(c);
		}

		// ---- levels ----

		internal static void LoadLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			string file = Path.Combine(Host.ContentFolder, "Views", name + ".json");
			if (!File.Exists(file))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded (no " + file + ")");
				return;
			}
			List<GameObject> roots;
			try
			{
				roots = ViewLoader.LoadScene(File.ReadAllText(file));
			}
			catch (Exception e)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: " + e.Message);
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					DestroyObject(go);
			Application.loadedLevelName = name;
			Adopt(roots);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null)
					DestroyObject(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			Time.frameCount = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			object current;
			try
			{
				if (!co.routine.MoveNext())
				{
					Finish(co);
					return;
				}
				current = co.routine.Current;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish(co, true);
				return;
			}
			if (co.done)
				return;
			co.waitFor = current;
			co.waitFrame = Time.frameCount;
			if (current is WaitForSeconds w)
				co.resumeAt = Time.time + w.seconds;
			else if (current is Coroutine child)
			{
				if (child.done)
					co.waitFor = null;
				else
					child.waiters.Add(co);
			}
		}

		// A finished coroutine resumes at once the ones that yielded it; one that threw stops them too.
		static void Finish(Coroutine co, bool failed = false)
		{
			if (co.done)
				return;
			co.done = true;
			coroutines.Remove(co);
			foreach (Coroutine waiter in co.waiters.ToArray())
				if (!waiter.done && waiter.waitFor == co)
				{
					if (failed)
						Finish(waiter, true);
					else
						Advance(waiter);
				}
			co.waiters.Clear();
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				object w = co.waitFor;
				bool ready;
				if (w is Coroutine)
					ready = false;
				else if (w is WaitForSeconds)
					ready = Time.time + Epsilon >= co.resumeAt;
				else if (w is AsyncOperation op)
					ready = op.isDone;
				else if (w is WWW www)
					ready = www.isDone || SpinWait.SpinUntil(() => www.isDone, NetworkWait);
				else
					ready = Time.frameCount > co.waitFrame;
				if (ready)
					Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner)
				{
					co.done = true;
					coroutines.Remove(co);
				}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time });
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time + Epsilon < inv.due)
					continue;
				invokes.Remove(inv);
				CallByName(inv.owner, inv.method, null, false, out bool found);
				if (!found)
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		// ---- types ----

		// A component type by name (or full name) in the game's, the plugins' and the engine's assemblies.
		internal static Type FindComponentType(string name)
		{
			if (componentTypes.TryGetValue(name, out Type found))
				return found;
			foreach (string asm in new[] { "Game", "Plugins" })
				try
				{
					Assembly.Load(asm);
				}
				catch (IOException)
				{
				}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				string an = a.GetName().Name;
				if (an != "Game" && an != "Plugins" && a != typeof(Engine).Assembly)
					continue;
				foreach (Type t in a.GetTypes())
					if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
					{
						if (found == null || an == "Game")
							found = t;
					}
			}
			if (found != null)
				componentTypes[name] = found;
			return found;
		}

		internal static T[] TypedArray<T>(List<T> list, Type type)
		{
			if (!typeof(T).IsAssignableFrom(type))
				return list.ToArray();
			Array a = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++)
				a.SetValue(list[i], i);
			return (T[])a;
		}
	}
}
