// Unity player stand-in: loads a scene and applies typed commands (wait, click, press, drag, touch, key, background, foreground, screen, quit).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Player
{
	public class GamePlayer
	{
		readonly TextWriter output;

		public GamePlayer(TextWriter output)
		{
			this.output = output;
		}

		// Data folder (created if missing) and the first scene.
		public void Start(string dataFolder, string sceneName)
		{
			Host.SetDataFolders(dataFolder, Path.Combine(Host.ContentFolder, "StreamingAssets"));
			Host.LoadScene(sceneName);
		}

		// Applies one command line; false once the player should end (quit, or the game called Application.Quit).
		public bool Apply(string line)
		{
			string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0)
				return true;
			try
			{
				switch (a[0].ToLowerInvariant())
				{
				case "wait":
					Host.Run(Number(a[1]));
					break;
				case "click":
					Press(a[1], 0f);
					break;
				case "press":
					Press(a[1], Number(a[2]));
					break;
				case "drag":
					Drag(a[1], a[2]);
					break;
				case "touch":
					Touch(new Vector2(Number(a[1]), Number(a[2])), new Vector2(Number(a[3]), Number(a[4])), Number(a[5]));
					break;
				case "key":
					Key(a[1]);
					break;
				case "background":
					Host.Background();
					break;
				case "foreground":
					Host.Foreground();
					break;
				case "screen":
					output.Write(Screen());
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + a[0] + " (wait, click, press, drag, touch, key, background, foreground, screen, quit)");
					break;
				}
			}
			catch (IndexOutOfRangeException)
			{
				output.WriteLine("missing argument: " + line);
			}
			catch (FormatException)
			{
				output.WriteLine("not a number: " + line);
			}
			return !Host.QuitRequested;
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// An object path; a segment "Name#N" is the Nth active child of that name (from 1), for rows that share a name.
		public static GameObject Lookup(string path)
		{
			int mark = path.IndexOf('#');
			if (mark < 0)
				return GameObject.Find(path);
			int slash = path.LastIndexOf('/', mark);
			GameObject go = slash < 0 ? null : GameObject.Find(path.Substring(0, slash));
			if (go == null)
				return null;
			Transform t = go.transform;
			foreach (string part in path.Substring(slash + 1).Split('/'))
			{
				string[] p = part.Split('#');
				int n = p.Length > 1 ? int.Parse(p[1]) : 1;
				Transform found = null;
				foreach (Transform child in t)
					if (child.name == p[0] && child.gameObject.activeInHierarchy && --n == 0)
					{
						found = child;
						break;
					}
				if (found == null)
					return null;
				t = found;
			}
			return t.gameObject;
		}

		GameObject Control(string path)
		{
			GameObject go = Lookup(path);
			if (go == null)
				output.WriteLine("no active object at " + path);
			return go;
		}

		// Input handlers may throw; as in Unity, that is logged and the frame goes on.
		static bool Send(Func<bool> send)
		{
			try
			{
				return send();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return true;
			}
		}

		void Press(string path, float seconds)
		{
			GameObject go = Control(path);
			if (go == null)
				return;
			if (!Send(() => UIKitHost.Press(go)))
			{
				output.WriteLine(path + " is no UI control");
				return;
			}
			Host.Step();
			for (int i = Frames(seconds); i > 0; i--)
			{
				Send(() => UIKitHost.Hold(go));
				Host.Step();
			}
			Send(() => UIKitHost.Release(go, true));
			Host.Step();
		}

		void Drag(string path, string toPath)
		{
			GameObject go = Control(path);
			if (go == null)
				return;
			GameObject target = Lookup(toPath);
			if (!Send(() => UIKitHost.Drag(go, target)))
				output.WriteLine(path + " is no draggable control");
			Host.Step();
		}

		static void Touch(Vector2 from, Vector2 to, float seconds)
		{
			Input.TouchDown(0, from);
			Host.Step();
			int n = Math.Max(1, Frames(seconds));
			for (int i = 1; i <= n; i++)
			{
				Input.TouchMove(0, Vector2.Lerp(from, to, (float)i / n));
				Host.Step();
			}
			Input.TouchUp(0);
			Host.Step();
		}

		void Key(string name)
		{
			if (!Enum.TryParse(name, true, out KeyCode key))
			{
				output.WriteLine("no key " + name);
				return;
			}
			Input.KeyDown(key);
			Host.Step();
			Input.KeyUp(key);
			Host.Step();
		}

		static int Frames(float seconds) { return (int)Math.Round(seconds * 30f); }

		// The active objects under each camera tagged UICamera, one a line, with texts, states and values.
		public string Screen()
		{
			var sb = new StringBuilder();
			foreach (GameObject cam in GameObject.FindGameObjectsWithTag("UICamera"))
				Print(cam.transform, "", sb);
			return sb.ToString();
		}

		static void Print(Transform t, string indent, StringBuilder sb)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			sb.Append(indent).Append(t.name);
			foreach (Component c in t.GetComponents<Component>())
				sb.Append(Describe(c));
			sb.AppendLine();
			foreach (Transform child in t)
				Print(child, indent + "  ", sb);
		}

		static string Describe(Component c)
		{
			string s = "";
			if (c is SpriteText text && !string.IsNullOrEmpty(text.Text))
				s = " \"" + text.Text.Replace("\n", "\\n") + "\"";
			else if (c is UIButton button)
				s = " [button " + button.controlState + "]";
			else if (c is UIStateToggleBtn toggle)
				s = " [toggle " + toggle.StateName + "]";
			else if (c is UIRadioBtn radio)
				s = " [radio " + (radio.Value ? "on" : "off") + "]";
			else if (c is UIProgressBar bar)
				s = " [bar " + bar.Value.ToString("0.00", CultureInfo.InvariantCulture) + "]";
			if (c is AutoSpriteControlBase control && !control.controlIsEnabled)
				s += " (disabled)";
			return s;
		}
	}
}
