// Plain stand-in for the Unity engine (part Rendering): screen, camera, meshes, materials, renderers, animator, audio, particles. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	/// <summary>A perspective projection from fieldOfView (vertical) and the screen size.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main => Engine.SceneObjects(false).Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// World units per pixel at distance 1.
		float Scale => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = local.z * Scale;
			return new Vector3(Screen.width / 2f + local.x / k, Screen.height / 2f + local.y / k, local.z);
		}

		/// <summary>z of the point is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = position.z * Scale;
			return transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>Makes the named shader on first use, then returns the same one.</summary>
		public static Shader Find(string name)
		{
			if (!shaders.ContainsKey(name))
			{
				shaders[name] = new Shader { name = name };
			}
			return shaders[name];
		}
	}

	/// <summary>Keeps its properties by name; a new shader keeps them all.</summary>
	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Texture mainTexture => GetTexture("_MainTex");
		public void SetFloat(string name, float value) => properties[name] = value;
		public float GetFloat(string name) => properties.ContainsKey(name) && properties[name] is float ? (float)properties[name] : 0;
		public void SetTexture(string name, Texture value) => properties[name] = value;
		public Texture GetTexture(string name) => properties.ContainsKey(name) ? properties[name] as Texture : null;
	}

	public struct BoneWeight
	{
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
		public float weight0, weight1, weight2, weight3;
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	/// <summary>Its arrays are copies both ways, as in Unity.</summary>
	public class Mesh : Object
	{
		internal List<Vector3> vertexList = new List<Vector3>();
		internal List<int> triangleList = new List<int>();
		Color[] colorArray = new Color[0];
		Matrix4x4[] poses = new Matrix4x4[0];
		BoneWeight[] weights = new BoneWeight[0];

		public int vertexCount => vertexList.Count;

		public Vector3[] vertices
		{
			get { return vertexList.ToArray(); }
			set { vertexList = value.ToList(); }
		}

		public int[] triangles
		{
			get { return triangleList.ToArray(); }
			set { triangleList = value.ToList(); }
		}

		public Color[] colors
		{
			get { return (Color[])colorArray.Clone(); }
			set { colorArray = (Color[])value.Clone(); }
		}

		public Matrix4x4[] bindposes
		{
			get { return (Matrix4x4[])poses.Clone(); }
			set { poses = (Matrix4x4[])value.Clone(); }
		}

		public BoneWeight[] boneWeights
		{
			get { return (BoneWeight[])weights.Clone(); }
			set { weights = (BoneWeight[])value.Clone(); }
		}

		/// <summary>Appends each mesh's vertices, triangles, colours and bone weights (no submeshes kept).</summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var parts = combine.Where(ci => ci.mesh != null).ToArray();
			bool anyColors = parts.Any(ci => ci.mesh.colorArray.Length > 0);
			bool anyWeights = parts.Any(ci => ci.mesh.weights.Length > 0);
			var verts = new List<Vector3>();
			var tris = new List<int>();
			var cols = new List<Color>();
			var bw = new List<BoneWeight>();
			foreach (var ci in parts)
			{
				var mesh = ci.mesh;
				var m = ci.transform;
				tris.AddRange(mesh.triangleList.Select(i => i + verts.Count).ToArray());
				verts.AddRange(useMatrices ? mesh.vertexList.Select(v => m.MultiplyPoint3x4(v)) : mesh.vertexList);
				cols.AddRange(!anyColors ? new Color[0] : mesh.colorArray.Length == mesh.vertexCount ? mesh.colorArray : Enumerable.Repeat(Color.white, mesh.vertexCount));
				bw.AddRange(!anyWeights ? new BoneWeight[0] : mesh.weights.Length == mesh.vertexCount ? mesh.weights : new BoneWeight[mesh.vertexCount]);
			}
			vertexList = verts;
			triangleList = tris;
			colorArray = cols.ToArray();
			weights = bw.ToArray();
		}
	}

	/// <summary>materials gives this renderer's own copies, made once; sharedMaterial(s) are the assets themselves.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool receiveShadows = true;
		public bool useLightProbes = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;
		Material[] slots = new Material[0];
		bool[] own = new bool[0];

		public Material sharedMaterial
		{
			get { return slots.FirstOrDefault(); }
			set { Put(value, false); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])slots.Clone(); }
			set
			{
				slots = (Material[])value.Clone();
				own = new bool[slots.Length];
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < slots.Length; i++)
				{
					if (!own[i] && slots[i] != null)
					{
						slots[i] = new Material(slots[i]);
						own[i] = true;
					}
				}
				return (Material[])slots.Clone();
			}
		}

		public Material material
		{
			get { return materials.FirstOrDefault(); }
			set { Put(value, true); }
		}

		void Put(Material m, bool owned)
		{
			slots = new[] { m }.Concat(slots.Skip(1)).ToArray();
			own = new[] { owned }.Concat(own.Skip(1)).ToArray();
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform rootBone;
		public bool updateWhenOffscreen;
		Transform[] boneArray = new Transform[0];

		public Transform[] bones
		{
			get { return (Transform[])boneArray.Clone(); }
			set { boneArray = (Transform[])value.Clone(); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name) => state == name;
	}

	/// <summary>Records parameters; the current state is named as the last trigger set. A trigger prints `anim OBJECT TRIGGER`.</summary>
	public class Animator : Behaviour
	{
		string lastTrigger;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, Action<GameObject>> clips = new Dictionary<string, Action<GameObject>>();

		public void SetTrigger(string name)
		{
			lastTrigger = name;
			Console.Out.WriteLine("anim " + gameObject.name + " " + name);
			if (clips.ContainsKey(name))
			{
				clips[name](gameObject);
			}
		}

		/// <summary>Stand-in only: the last frame of the clip a trigger plays, as the controller set in the inspector would; applied to the object when the trigger is set.</summary>
		public void AddClip(string trigger, Action<GameObject> lastFrame) => clips[trigger] = lastFrame;

		public void SetBool(string name, bool value) => bools[name] = value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = lastTrigger };
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Play prints `sound CLIPNAME`, unless the volume is 0.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public void Play()
		{
			if (clip != null && volume > 0)
			{
				Console.Out.WriteLine("sound " + clip.name);
			}
		}
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;

		public bool isPlaying { get; private set; }
		public EmissionModule emission => new EmissionModule { system = this };
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		public void Clear()
		{
		}

		/// <summary>A handle: setting enabled on a copy sets the system's.</summary>
		public struct EmissionModule
		{
			internal ParticleSystem system;

			public bool enabled
			{
				get { return system.emitting; }
				set { system.emitting = value; }
			}
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off,
		On
	}

	public enum ReflectionProbeUsage
	{
		Off,
		BlendProbes
	}
}
