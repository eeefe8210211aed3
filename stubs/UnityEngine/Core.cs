// Plain stand-in for the Unity engine (part Core): Object, GameObject, Component, Transform, MonoBehaviour, attributes, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;

		public virtual string name { get; set; } = "";
		public int GetInstanceID() => id;

		internal Object CloneAsset()
		{
			var copy = (Object)MemberwiseClone();
			copy.id = ++nextId;
			return copy;
		}

		internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object ? this == (Object)o : o == null && !Alive(this);
		public override int GetHashCode() => id;
		/// <summary>
		/// Gives "name (Camera)" with the short type name, where Unity writes the full one, as in
		/// "name (UnityEngine.Camera)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (Alive(obj))
			{
				Engine.pendingDestroys.Add(obj);
			}
		}

		/// <summary>At once, as edit mode needs.</summary>
		public static void DestroyImmediate(Object obj)
		{
			if (Alive(obj))
			{
				Engine.DestroyNow(obj);
			}
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);
		public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);

		public static T FindObjectOfType<T>(bool includeInactive) where T : Object
		{
			return Engine.SceneObjects(includeInactive).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
		}

		/// <summary>Keeps the object's whole root across LoadScene.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null)
			{
				// The root is kept even when a child is passed, while Unity keeps only root
				// objects and only warns when given a child.
				go.transform.root.gameObject.kept = true;
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool prefab;
		internal bool kept;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, new Transform())
		{
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var type in components)
			{
				AddComponent(type);
			}
		}

		internal GameObject(string name, Transform t)
		{
			this.name = name;
			t.gameObjectValue = this;
			components.Add(t);
			Engine.roots.Add(t);
		}

		/// <summary>Stand-in only: an asset outside the scene; no messages run on it or on its children.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public Transform transform => (Transform)components[0];
		internal bool IsPrefabPart => transform.root.gameObject.prefab;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelfValue != value)
			{
				activeSelfValue = value;
				Engine.RefreshTree(this);
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		/// <summary>Self included, depth-first; active objects only unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Engine.Walk(this, includeInactive, true).SelectMany(go => go.components).OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(need.type) == null)
				{
					AddComponent(need.type);
				}
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!type.IsInstanceOfType(transform))
				{
					ReplaceTransform((Transform)Activator.CreateInstance(type));
				}
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectValue = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		// A RectTransform takes the place of the Transform, as in Unity.
		void ReplaceTransform(Transform t)
		{
			var old = transform;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			t.parentValue = old.parentValue;
			t.children = old.children;
			t.children.ForEach(child => child.parentValue = t);
			old.Siblings[old.GetSiblingIndex()] = t;
			t.gameObjectValue = this;
			components[0] = t;
			old.destroyed = true;
		}

		/// <summary>
		/// Tags are compared as plain strings, so a tag that is not defined gives null in this
		/// stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects(false).FirstOrDefault(go => go.tag == tag);
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject => gameObjectValue;
		public Transform transform => gameObjectValue.transform;

		public override string name
		{
			get { return gameObjectValue.name; }
			set { gameObjectValue.name = value; }
		}

		public T GetComponent<T>() => gameObjectValue.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObjectValue.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObjectValue.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectValue.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				enabledValue = value;
				if (this is MonoBehaviour)
				{
					Engine.Refresh((MonoBehaviour)this);
				}
			}
		}

		public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		/// <summary>Runs to the first yield now; stops when the object is deactivated or destroyed.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// On an inactive object the coroutine is only marked done and nothing is reported,
			// whereas Unity also runs nothing but logs an error that the coroutine couldn't be
			// started.
			var co = new Coroutine { owner = this, routine = routine, done = !gameObject.activeInHierarchy };
			if (!co.done)
			{
				Engine.coroutines.Add(co);
				Engine.Step(co);
			}
			return co;
		}

		/// <summary>Calls the method of that name (any access) after the delay.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Time.time + time });
		}

		/// <summary>Drops every call this behaviour has waiting.</summary>
		public void CancelInvoke() => Engine.invokes.RemoveAll(call => call.owner == this);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		internal List<Transform> Siblings => parentValue != null ? parentValue.children : Engine.roots;

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
		public Matrix4x4 localToWorldMatrix => parentValue == null ? Local : parentValue.localToWorldMatrix * Local;
		Matrix4x4 Local => Matrix4x4.TRS(localPosition, localRotation, localScale);
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var s = localScale;
				var inverse = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1 / s.x, 1 / s.y, 1 / s.z))
					* Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one) * Matrix4x4.TRS(-localPosition, Quaternion.identity, Vector3.one);
				return parentValue == null ? inverse : inverse * parentValue.worldToLocalMatrix;
			}
		}
		public Transform root => parentValue == null ? this : parentValue.root;

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) => SetParent(p, true);

		/// <summary>The child becomes the last sibling; worldPositionStays keeps its world pose and scale.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var pos = position;
			var rot = rotation;
			var scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			Siblings.Remove(this);
			parentValue = p;
			Siblings.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			if (wasActive != gameObject.activeInHierarchy)
			{
				Engine.RefreshTree(gameObject);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Matches only direct children by exact name, while Unity's Transform.Find also takes a
		/// path such as "a/b" through grandchildren.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		public int GetSiblingIndex() => Siblings.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			Siblings.Remove(this);
			Siblings.Insert(Math.Max(0, Math.Min(index, Siblings.Count)), this);
		}

		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
		public Vector3 TransformVector(Vector3 v) => localToWorldMatrix.MultiplyVector(v);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// The direct children, as they are when the loop starts.
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	/// <summary>No layout: rect is sizeDelta, or (once offsets are set) the parent's size grown by the offsets; a canvas is the screen.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		internal bool stretched;
		Vector2 min, max;

		/// <summary>
		/// Setting either offset switches rect to the parent's size grown by the offsets, as Unity
		/// gives only with anchors at the parent's corners; Unity instead updates sizeDelta and
		/// anchoredPosition.
		/// </summary>
		public Vector2 offsetMin
		{
			get { return min; }
			set
			{
				min = value;
				stretched = true;
			}
		}

		public Vector2 offsetMax
		{
			get { return max; }
			set
			{
				max = value;
				stretched = true;
			}
		}

		public Rect rect
		{
			get
			{
				var p = parentValue as RectTransform;
				// The rect is always centred, x and y being minus half the size, as a pivot of
				// (0.5, 0.5) gives in Unity, which places it by the pivot; anchors and pivot don't
				// exist here.
				var size = GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height) : !stretched ? sizeDelta
					: new Vector2((p != null ? p.rect.width : Screen.width) + max.x - min.x, (p != null ? p.rect.height : Screen.height) + max.y - min.y);
				return new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		/// <summary>
		/// Takes one type, while Unity's attribute also has constructors for two or three.
		/// </summary>
		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped; in Unity it files the script under that path in the Add
		/// Component menu.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Stand-in only: registers the code that builds a scene.</summary>
		public static void AddScene(string name, Action build)
		{
			Engine.scenes[name] = build;
		}

		/// <summary>At the end of the frame: destroys the roots not kept by DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadScene(string name)
		{
			Engine.pendingScene = name;
		}
	}
}
