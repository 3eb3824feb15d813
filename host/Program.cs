// The host example: stands where Unity would be. It makes the scene's one object, runs frames and
// feeds typed commands (tap, swipe, wait, show, quit) from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		bool example = args.Length > 0 && args[0] == "Example";
		GameObject go = new GameObject(example ? "Example" : "GameMain");
		if (example)
		{
			go.AddComponent<Example>();
		}
		else
		{
			go.AddComponent<GameMain>();
		}
		// One frame runs GameMain's Start; the pages it made start (wire their buttons) in the next.
		EngineLoop.Step();
		EngineLoop.Step();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
			{
				continue;
			}
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0])
			{
				case "tap":
					tap(arg);
					break;
				case "swipe":
					swipe(arg);
					break;
				case "wait":
					float seconds;
					if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						EngineLoop.Run(seconds);
					}
					else
					{
						Console.WriteLine("wait needs seconds");
					}
					break;
				case "show":
					show(arg);
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("unknown command " + parts[0]);
					break;
			}
		}
		return 0;
	}

	/// <summary>
	/// The last active object whose path ends with name: NGUI's click, else an OnGUI button.
	/// </summary>
	static void tap(string name)
	{
		GameObject found = null;
		string foundpath = null;
		walk(delegate(GameObject go, string path, bool under)
		{
			if (matches(path, name))
			{
				found = go;
				foundpath = path;
			}
		}, null);
		if (found != null)
		{
			Console.WriteLine("tapped " + foundpath);
			UICamera.Click(found);
		}
		else
		{
			Console.WriteLine("no object " + name);
			GUI.Click(name);
		}
		EngineLoop.Run(1);
	}

	/// <summary>
	/// A finger drag of 200 px from the screen centre: down, move, up, one frame each.
	/// </summary>
	static void swipe(string dir)
	{
		Vector3 move;
		switch (dir)
		{
			case "up": move = new Vector3(0, 200, 0); break;
			case "down": move = new Vector3(0, -200, 0); break;
			case "left": move = new Vector3(-200, 0, 0); break;
			case "right": move = new Vector3(200, 0, 0); break;
			default:
				Console.WriteLine("swipe needs up, down, left or right");
				return;
		}
		Vector3 start = new Vector3(360, 640, 0);
		Input.mousePosition = start;
		Input.SetMouseButton(0, true);
		EngineLoop.Step();
		Input.mousePosition = start + move;
		EngineLoop.Step();
		Input.SetMouseButton(0, false);
		EngineLoop.Step();
		EngineLoop.Run(1);
	}

	/// <summary>
	/// Each active object that draws, under the objects matching name (everything when empty),
	/// then the OnGUI buttons of the last frame.
	/// </summary>
	static void show(string name)
	{
		walk(delegate(GameObject go, string path, bool under)
		{
			if (!under)
			{
				return;
			}
			StringBuilder sb = new StringBuilder();
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			{
				sb.Append(" \"").Append(label.text).Append('"');
			}
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			{
				sb.Append(' ').Append(sprite.spriteName);
			}
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && button.enabled)
			{
				sb.Append(" [button]");
			}
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null && toggle.enabled)
			{
				sb.Append(toggle.value ? " =true" : " =false");
			}
			if (sb.Length > 0)
			{
				Console.WriteLine(path + sb);
			}
		}, name);
		foreach (string label in GUI.Buttons)
		{
			Console.WriteLine("GUI \"" + label + "\" [button]");
		}
		Console.WriteLine("---");
	}

	static bool matches(string path, string name)
	{
		return path == name || path.EndsWith("/" + name, StringComparison.Ordinal);
	}

	delegate void Visit(GameObject go, string path, bool under);

	/// <summary>
	/// Active objects depth first, children in order. under: the object or one of its parents
	/// matches name (always when name is empty).
	/// </summary>
	static void walk(Visit visit, string name)
	{
		foreach (GameObject root in new List<GameObject>(EngineLoop.Roots))
		{
			walk(root.transform, root.name, string.IsNullOrEmpty(name), name, visit);
		}
	}

	static void walk(Transform t, string path, bool under, string name, Visit visit)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		under = under || (name != null && matches(path, name));
		visit(t.gameObject, path, under);
		foreach (Transform child in t)
		{
			walk(child, path + "/" + child.name, under, name, visit);
		}
	}
}
