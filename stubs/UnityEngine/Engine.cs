// Plain stand-in for the Unity engine (part Engine): the scene, message calls by name, coroutines, the frame, scene loads, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal static List<Transform> roots = new List<Transform>();
		internal static List<Object> pendingDestroys = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<MonoBehaviour> held = new List<MonoBehaviour>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene;
		internal static bool building, running;
		internal static int frame;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Scene objects depth-first in sibling order; prefabs never.</summary>
		internal static List<GameObject> SceneObjects(bool includeInactive)
		{
			var list = new List<GameObject>();
			roots.Where(t => !t.gameObject.prefab).ToList().ForEach(t => Add(list, t.gameObject, includeInactive, false));
			return list;
		}

		internal static List<GameObject> Walk(GameObject go, bool includeInactive, bool first)
		{
			var list = new List<GameObject>();
			Add(list, go, includeInactive, first);
			return list;
		}

		static void Add(List<GameObject> list, GameObject go, bool includeInactive, bool first)
		{
			if (!go.destroyed && (includeInactive || (first ? go.activeInHierarchy : go.activeSelf)))
			{
				list.Add(go);
				go.transform.children.ForEach(c => Add(list, c.gameObject, includeInactive, false));
			}
		}

		/// <summary>Calls a message method by name: any access, the most-derived one; a frame's message only to started, live behaviours.</summary>
		internal static void Send(MonoBehaviour mb, string name, object arg = null, bool started = false)
		{
			MethodInfo m;
			if (started && !(mb.started && mb.live))
			{
				return;
			}
			var key = (mb.GetType(), name);
			if (!methods.TryGetValue(key, out m))
			{
				for (var t = mb.GetType(); t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
				}
				methods[key] = m;
			}
			try
			{
				m?.Invoke(mb, arg == null ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.Out.WriteLine("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		// While a scene builds, before the loop runs, and on prefabs, messages wait.
		static bool Holding(GameObject go) => building || !running || go.IsPrefabPart;

		internal static void Added(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && !c.gameObject.IsPrefabPart)
			{
				if (Holding(c.gameObject))
				{
					held.Add(mb);
				}
				else
				{
					Refresh(mb);
				}
			}
		}

		/// <summary>Brings a behaviour's Awake, OnEnable and OnDisable up to date with its state.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			var go = mb.gameObject;
			if (mb.destroyed || Holding(go))
			{
				return;
			}
			if (go.activeInHierarchy && !mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			bool shouldLive = !mb.destroyed && mb.awoken && mb.enabledValue && go.activeInHierarchy;
			if (shouldLive != mb.live)
			{
				mb.live = shouldLive;
				Send(mb, shouldLive ? "OnEnable" : "OnDisable");
			}
			if (!go.activeInHierarchy)
			{
				coroutines.Where(co => co.owner == mb).ToList().ForEach(co => co.done = true);
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (var mb in Walk(go, true, true).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
			{
				Refresh(mb);
			}
		}

		/// <summary>Runs Awake and OnEnable on what was made while messages waited, in creation order.</summary>
		internal static void Release()
		{
			while (held.Count > 0)
			{
				var list = held.ToArray();
				held.Clear();
				list.Where(mb => !mb.gameObject.IsPrefabPart).ToList().ForEach(Refresh);
			}
		}

		internal static void Step(Coroutine co)
		{
			try
			{
				co.done = !co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("Exception in coroutine of " + co.owner.GetType().Name + ": " + e);
				co.done = true;
			}
			co.waiting = co.done ? null : co.routine.Current;
			co.frame = frame;
			co.resumeAt = Time.time + (co.waiting is WaitForSeconds ? ((WaitForSeconds)co.waiting).seconds : 0);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			co.done |= co.owner.destroyed || !co.owner.gameObject.activeInHierarchy;
			if (co.done || co.waiting is WaitForEndOfFrame)
			{
				return !co.done && endOfFrame;
			}
			var inner = co.waiting as Coroutine;
			return !endOfFrame && frame > co.frame && Time.time >= co.resumeAt - 0.0001f && (inner == null || inner.done);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (Ready(co, endOfFrame))
				{
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		/// <summary>One frame of 0.02 s: Start, FixedUpdate, physics, Update, coroutines, Invoke, then the end of the frame.</summary>
		internal static void Frame()
		{
			frame++;
			// Time.time here is the frame count times Time.fixedDeltaTime, and each frame runs
			// exactly one FixedUpdate and one physics step. Unity's Time.time follows the real
			// clock, and Unity runs FixedUpdate zero, one or several times a frame.
			Time.time = frame * Time.fixedDeltaTime;
			var live = SceneObjects(false).SelectMany(go => go.components).OfType<MonoBehaviour>().Where(mb => mb.live).ToList();
			foreach (var mb in live.Where(mb => !mb.started).ToList())
			{
				mb.started = true;
				Send(mb, "Start");
			}
			live.ForEach(mb => Send(mb, "FixedUpdate", null, true));
			Physics.Step();
			live.ForEach(mb => Send(mb, "Update", null, true));
			RunCoroutines(false);
			foreach (var call in invokes.Where(c => Time.time >= c.due - 0.0001f).ToArray())
			{
				invokes.Remove(call);
				if (!call.owner.destroyed)
				{
					Send(call.owner, call.method);
				}
			}
			UI.Graphic.RebuildAll();
			var list = pendingDestroys.ToArray();
			pendingDestroys.Clear();
			list.ToList().ForEach(DestroyNow);
			if (pendingScene != null)
			{
				LoadNow();
			}
			RunCoroutines(true);
		}

		internal static void LoadNow()
		{
			string name = pendingScene;
			pendingScene = null;
			// In Unity, loading a scene that isn't in the build logs an error and leaves the
			// current scene in place. Here every root that is neither a prefab nor kept is
			// destroyed before the name is checked, so an unregistered name leaves only kept
			// objects and prefabs.
			roots.Where(t => !t.gameObject.prefab && !t.gameObject.kept).Select(t => t.gameObject).ToList().ForEach(DestroyNow);
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: not registered");
				return;
			}
			building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				building = false;
			}
			Release();
		}

		internal static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			var mb = obj as MonoBehaviour;
			if (obj.destroyed || obj is Transform)
			{
				return;
			}
			if (go != null)
			{
				go.transform.children.ToList().ForEach(child => DestroyNow(child.gameObject));
				go.components.ToList().ForEach(DestroyNow);
				go.transform.Siblings.Remove(go.transform);
				go.transform.destroyed = true;
			}
			if (mb != null && mb.live)
			{
				mb.live = false;
				Send(mb, "OnDisable");
			}
			if (mb != null && mb.awoken)
			{
				Send(mb, "OnDestroy");
			}
			if (obj is Component)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		/// <summary>A deep copy of the hierarchy with its components' serialized fields; references inside it point to the copies.</summary>
		internal static Object Instantiate(Object original)
		{
			var comp = original as Component;
			var go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				return original.CloneAsset();
			}
			var map = new Dictionary<Object, Object>();
			var made = new List<Component>();
			var clone = CloneTree(go, null, map, made);
			foreach (var pair in map.Where(p => p.Key is Component))
			{
				CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			clone.transform.localPosition = go.transform.position;
			clone.transform.localRotation = go.transform.rotation;
			made.ForEach(Added);
			return comp != null ? map[comp] : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			var t = (Transform)Activator.CreateInstance(src.transform.GetType());
			var go = new GameObject(src.name, t) { layer = src.layer, tag = src.tag, activeSelfValue = src.activeSelfValue };
			map[src] = go;
			map[src.transform] = t;
			if (parent != null)
			{
				roots.Remove(t);
				t.parentValue = parent;
				parent.children.Add(t);
			}
			foreach (var c in src.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObjectValue = go;
				go.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			src.transform.children.ForEach(child => CloneTree(child.gameObject, t, map, made));
			return go;
		}

		static readonly Assembly engine = typeof(Engine).Assembly;

		// The engine's own components copy every field; scripts copy what Unity serializes: public or [SerializeField].
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to).enabledValue = ((Behaviour)from).enabledValue;
			}
			for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (var f in type.GetFields(All))
				{
					bool script = type.Assembly != engine;
					var ft = f.FieldType;
					// Unity doesn't serialize readonly fields, so its clone keeps their
					// constructor values. This filter has no readonly check, so a public readonly
					// field of a script is copied from the original.
					if (f.Name.EndsWith("parentValue") || f.Name == "children" || (script && (!(f.IsPublic || f.IsDefined(typeof(SerializeField)))
						|| f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(ft) || (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)))))
					{
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			var type = v?.GetType();
			if (v == null || v is string || type.IsValueType || v is Delegate)
			{
				return v;
			}
			if (v is Object)
			{
				return map.ContainsKey((Object)v) ? map[(Object)v] : v;
			}
			if (v is UnityEvent)
			{
				return ((UnityEvent)v).CopyPersistent();
			}
			if (v is Array)
			{
				var array = (Array)((Array)v).Clone();
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				}
				return array;
			}
			var generic = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
			if (generic == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)v)
				{
					list.Add(CopyValue(item, map, depth + 1));
				}
				return list;
			}
			if (generic == typeof(Dictionary<,>))
			{
				return Activator.CreateInstance(type, v);
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != engine && depth < 7)
			{
				var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				for (var t = type; t != typeof(object); t = t.BaseType)
				{
					t.GetFields(All).ToList().ForEach(f => f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1)));
				}
				return copy;
			}
			// A script field whose class lacks [Serializable] reaches this line, so the clone ends
			// up holding the same object as the original. Unity doesn't serialize such a class, so
			// its clone keeps whatever its own constructor gave the field.
			return v;
		}
	}
}
