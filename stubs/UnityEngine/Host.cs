// Plain stand-in for the Unity engine (part Host): the loop that reads the player's commands and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Runs a first frame, then one command a line until the input ends; then saves PlayerPrefs.</summary>
		public static void Run(TextReader input)
		{
			Engine.running = true;
			if (Engine.pendingScene != null)
			{
				Engine.LoadNow();
			}
			Engine.Release();
			Engine.Frame();
			for (string line = input.ReadLine(); line != null; line = input.ReadLine())
			{
				try
				{
					Command(line.Trim());
				}
				catch (Exception e)
				{
					Console.Out.WriteLine("Exception in command " + line + ": " + e);
				}
			}
			PlayerPrefs.Save();
		}

		static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.Frame();
			}
		}

		static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

		static void Command(string line)
		{
			string word = line.Split(' ')[0];
			string rest = line.Substring(word.Length).Trim();
			string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float x = 0, y = 0;
			if (line == "" || line.StartsWith("#"))
			{
				return;
			}
			else if (word == "tap" && rest != "")
			{
				Tap(rest);
			}
			else if ((word == "press" || word == "move") && args.Length == 2 && Number(args[0], out x) && Number(args[1], out y))
			{
				Input.mousePosition = new Vector3(x, y, 0);
				Input.held |= word == "press";
				Input.downFrame = word == "press" ? Engine.frame + 1 : Input.downFrame;
				Input.moveFrame = Engine.frame + 1;
				Frames(1);
			}
			else if (line == "release")
			{
				Input.held = false;
				Input.upFrame = Engine.frame + 1;
				Frames(1);
			}
			else if (word == "type")
			{
				var field = Drawn().Select(go => go.GetComponent<InputField>()).LastOrDefault(f => f != null && f.enabled);
				if (field == null)
				{
					Console.Out.WriteLine("type: no input field");
				}
				else
				{
					field.text = rest;
				}
			}
			else if (word == "wait" && args.Length == 1 && Number(args[0], out x))
			{
				Frames((int)Math.Round(x / Time.fixedDeltaTime));
			}
			else if (line == "show")
			{
				Engine.SceneObjects(false).Where(go => go.GetComponent<Canvas>() != null && !UnderCanvas(go.transform.parent)).ToList().ForEach(Show);
			}
			else
			{
				Console.Out.WriteLine("unknown command: " + line);
			}
		}

		static bool UnderCanvas(Transform t) => t != null && (t.GetComponent<Canvas>() != null || UnderCanvas(t.parent));

		// Active objects under canvases, in drawing order: later ones are drawn on top.
		static List<GameObject> Drawn() => Engine.SceneObjects(false).Where(go => UnderCanvas(go.transform)).ToList();

		/// <summary>A button as [NAME] (with " (off)" when not interactable), a text as NAME: TEXT (unless transparent), an input field as NAME: &lt;TEXT&gt;.</summary>
		static void Show(GameObject go)
		{
			var field = go.GetComponent<InputField>();
			var button = go.GetComponent<Button>();
			var text = go.GetComponent<Text>();
			if (!go.activeSelf)
			{
				return;
			}
			if (field != null && field.enabled)
			{
				Console.Out.WriteLine(go.name + ": <" + field.text + ">");
				return;
			}
			if (button != null && button.enabled)
			{
				Console.Out.WriteLine("[" + go.name + "]" + (button.interactable ? "" : " (off)"));
			}
			if (text != null && text.enabled && text.color.a > 0)
			{
				Console.Out.WriteLine(go.name + ": " + text.text.Replace("\r", "").Replace("\n", " "));
			}
			go.transform.children.ToList().ForEach(child => Show(child.gameObject));
		}

		/// <summary>A UI object is on the screen; another object when its point is in the camera's view.</summary>
		static bool InSight(GameObject go)
		{
			var point = UnderCanvas(go.transform) || Camera.main == null ? Vector3.one : Camera.main.WorldToScreenPoint(go.transform.position);
			return point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
		}

		/// <summary>Of the active objects with the name, the last one in sight (else the last one). A UI button gets a pointer-down and
		/// (if interactable) its click, unless a stretched raycast target drawn later covers it; another object is touched at its point
		/// on the screen, down in one frame and up in the next.</summary>
		static void Tap(string name)
		{
			var named = Engine.SceneObjects(false).Where(go => go.name == name).ToList();
			var target = named.LastOrDefault(InSight) ?? named.LastOrDefault();
			var selectable = target?.GetComponent<Selectable>();
			var drawn = Drawn();
			if (target == null)
			{
				Console.Out.WriteLine("tap " + name + ": not found");
			}
			else if (selectable != null && selectable.enabled)
			{
				if (drawn.Skip(drawn.IndexOf(target) + 1).SelectMany(go => go.components).OfType<Graphic>()
					.Any(g => g.enabled && g.raycastTarget && g.color.a > 0 && g.rectTransform.stretched))
				{
					Console.Out.WriteLine("tap " + name + ": blocked");
					return;
				}
				selectable.OnPointerDown(new PointerEventData { position = Input.mousePosition });
				if (selectable is Button && selectable.interactable)
				{
					((Button)selectable).onClick.Invoke();
				}
				Frames(1);
			}
			else if (Camera.main == null)
			{
				Console.Out.WriteLine("tap " + name + ": no main camera");
			}
			else
			{
				var point = Camera.main.WorldToScreenPoint(target.transform.position);
				Input.mousePosition = new Vector3(point.x, point.y, 0);
				Input.held = true;
				Input.downFrame = Engine.frame + 1;
				Frames(1);
				Input.held = false;
				Input.upFrame = Engine.frame + 1;
				Frames(1);
			}
		}
	}
}
