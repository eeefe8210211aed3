// Plain stand-in for the Unity engine (part UI): canvas, events, graphics, texts, images, buttons, input fields; no layout engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Listeners run in the order added; persistent ones first.</summary>
	public class UnityEvent
	{
		List<UnityAction> persistent = new List<UnityAction>();
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);

		/// <summary>Drops the listeners scripts added; the persistent (inspector) ones stay.</summary>
		public void RemoveAllListeners() => listeners.Clear();

		/// <summary>Stand-in only: a listener as if set in the inspector; Instantiate copies it, RemoveAllListeners keeps it.</summary>
		public void AddPersistentListener(UnityAction call) => persistent.Add(call);

		public void Invoke() => persistent.Concat(listeners).ToList().ForEach(call => call());

		internal UnityEvent CopyPersistent()
		{
			var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
			copy.persistent.AddRange(persistent);
			return copy;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		static HashSet<Graphic> changed = new HashSet<Graphic>();
		Color colorValue = Color.white;

		public bool raycastTarget = true;
		public RectTransform rectTransform => transform as RectTransform;

		public Graphic()
		{
			changed.Add(this);
		}

		public Color color
		{
			get { return colorValue; }
			set
			{
				colorValue = value;
				changed.Add(this);
			}
		}

		internal void SetDirty() => changed.Add(this);

		/// <summary>At the end of a frame each changed, active graphic builds its quad and its mesh effects modify it.</summary>
		internal static void RebuildAll()
		{
			changed.RemoveWhere(g => g.destroyed);
			foreach (var g in changed.Where(g => g.isActiveAndEnabled && !g.gameObject.IsPrefabPart).ToList())
			{
				changed.Remove(g);
				var r = g.rectTransform.rect;
				var vh = new VertexHelper();
				// In this stub every graphic, Text and Image included, gets a single quad over its
				// rect in its one color. In Unity, Text builds a quad per glyph and Image builds
				// its mesh from its sprite and image type.
				foreach (int i in new[] { 0, 1, 2, 2, 3, 0 })
				{
					var corner = new Vector3(r.x + (i == 2 || i == 3 ? r.width : 0), r.y + (i == 1 || i == 2 ? r.height : 0), 0);
					vh.stream.Add(new UIVertex { position = corner, color = g.colorValue });
				}
				g.gameObject.components.OfType<BaseMeshEffect>().Where(e => e.enabled).ToList().ForEach(e => e.ModifyMesh(vh));
			}
		}
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		string value = "";

		public string text
		{
			get { return value; }
			set
			{
				this.value = value ?? "";
				SetDirty();
			}
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		/// <summary>
		/// This stub does nothing here. In Unity, a left press on an interactable Selectable
		/// selects it and moves it to its pressed state.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class LayoutElement : UIBehaviour
	{
		public float minWidth = -1, minHeight = -1;
	}

	public class ScrollRect : UIBehaviour
	{
	}

	public class HorizontalLayoutGroup : UIBehaviour
	{
	}

	public class AspectRatioFitter : UIBehaviour
	{
		public float aspectRatio = 1;
	}

	public class VertexHelper
	{
		internal List<UIVertex> stream = new List<UIVertex>();

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			stream.AddRange(this.stream);
		}

		public void Clear() => stream.Clear();
		public void AddUIVertexTriangleStream(List<UIVertex> verts) => stream.AddRange(verts);
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
