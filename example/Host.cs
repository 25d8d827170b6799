// The host's command interpreter: it plays the Unity player's part of running frames and feeding
// input, one command a line (see DESIGN.md, "The host"). Tests can drive it in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	public class Host
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		// Where `screen` and the command echo go.
		public TextWriter Out = Console.Out;

		// Registers the scenes and loads Startup, as the program does (after Player.Reset in tests).
		public static void Start(string playerPrefsFile = "PlayerPrefs.txt")
		{
			Scenes.Register();
			PlayerPrefs.FilePath = playerPrefsFile;
			Player.Start("Startup");
		}

		// Runs commands until `quit`, the end of input or Application.Quit.
		public void Run(TextReader input)
		{
			string line;
			while (Player.Running && (line = input.ReadLine()) != null)
				if (!Execute(line)) break;
		}

		// Runs one command; false once the program should end.
		public bool Execute(string line)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) return Player.Running;
			Out.WriteLine("> " + line);
			var a = Split(line);
			try { return Do(a); }
			catch (Exception e) { Debug.LogError("Bad command: " + line + " (" + e.Message + ")"); }
			return Player.Running;
		}

		bool Do(string[] a)
		{
			switch (a[0])
			{
				case "frames": Frames(int.Parse(a[1], Inv)); break;
				case "wait": Frames((int)Math.Round(Num(a[1]) * 60)); break;
				case "key": Key(a[1], true); Frames(1); Key(a[1], false); Frames(1); break;
				case "hold": Key(a[1], true); break;
				case "release": Key(a[1], false); break;
				case "mouse": Mouse(a[1], a[2]); break;
				case "click":
					Mouse(a[1], a[2]);
					Input.SetMouseButton(Button(a, 3), true);
					Frames(1);
					Input.SetMouseButton(Button(a, 3), false);
					Frames(1);
					break;
				case "down": Input.SetMouseButton(Button(a, 1), true); break;
				case "up": Input.SetMouseButton(Button(a, 1), false); break;
				case "scroll": Input.SetAxis("Mouse ScrollWheel", Num(a[1])); Frames(1); break;
				case "send": Send(a[1], a[2], a.Length > 3 ? Arg(a[3]) : null); break;
				case "screen": Out.Write(Describe()); break;
				case "quit": return false;
				default: throw new ArgumentException("unknown command");
			}
			return Player.Running;
		}

		// Words split on blanks; "double quotes" keep a name or text with spaces together.
		static string[] Split(string line)
		{
			var words = new List<string>();
			for (int i = 0; i < line.Length;)
			{
				if (char.IsWhiteSpace(line[i])) { i++; continue; }
				int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOfAny(new[] { ' ', '\t' }, i);
				if (end < 0) end = line.Length;
				words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
				i = end + 1;
			}
			return words.ToArray();
		}

		static float Num(string s) { return float.Parse(s, Inv); }
		static int Button(string[] a, int i) { return a.Length > i ? int.Parse(a[i], Inv) : 0; }
		static void Mouse(string x, string y) { Input.SetMousePosition(new Vector3(Num(x), Num(y), 0)); }
		static void Key(string name, bool down) { Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true), down); }

		static object Arg(string s)
		{
			float f;
			if (float.TryParse(s, NumberStyles.Float, Inv, out f)) return f;
			if (s == "true" || s == "false") return s == "true";
			return s;
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && Player.Running; i++) Player.RunFrame();
		}

		// What an NGUI control does: its message goes up from the first active object with that name,
		// or else from the first active label reading it.
		public void Send(string name, string message, object arg)
		{
			var objects = Player.Objects.Where(o => o.activeInHierarchy).ToList();
			var target = objects.FirstOrDefault(o => o.name == name)
				?? objects.FirstOrDefault(o => o.GetComponent<UILabel>() != null && o.GetComponent<UILabel>().text == name);
			if (target == null) Debug.LogError("send: no active object or label '" + name + "'");
			else target.SendMessageUpwards(message, arg);
		}

		// What the renderer would draw: the scene, each active label and each visible sprite on screen.
		public string Describe()
		{
			var items = new List<(float y, float x, string text)>();
			foreach (var go in Player.Objects)
			{
				if (!go.activeInHierarchy) continue;
				var w = go.GetComponent<UIWidget>();
				var label = w as UILabel;
				var sprite = w as UISprite;
				var root = NGUITools.FindInParents<UIRoot>(go);
				var cam = root == null ? null : root.GetComponentInChildren<Camera>();
				if ((label != null && !string.IsNullOrEmpty(label.text)) || sprite != null)
					if (w.enabled && w.color.a > 0f && cam != null)
						Add(items, cam.WorldToScreenPoint(w.transform.position),
							label != null ? "label \"" + label.text.Replace("\n", "\\n") + "\"" : "sprite " + sprite.spriteName);
				var batch = go.GetComponent<OTSpriteBatch>();
				var one = go.GetComponent<OTSprite>();
				var sprites = batch != null ? batch.sprites.ToList() : one != null ? new List<OTSprite> { one } : new List<OTSprite>();
				foreach (var s in sprites)
					if (s.visible && s.spriteContainer != null && Camera.main != null)
						Add(items, Camera.main.WorldToScreenPoint(s.transform.position), "sprite " + s.frameName);
			}
			var sb = new StringBuilder();
			sb.AppendFormat(Inv, "Screen: {0} ({1}x{2})\n", Player.SceneName, UnityEngine.Screen.width, UnityEngine.Screen.height);
			foreach (var i in items.OrderByDescending(i => i.y).ThenBy(i => i.x))
				sb.AppendFormat(Inv, "  {0} at {1},{2}\n", i.text, i.x, i.y);
			return sb.ToString();
		}

		static void Add(List<(float, float, string)> items, Vector3 p, string text)
		{
			float x = Mathf.Round(p.x), y = Mathf.Round(p.y);
			if (x >= 0 && x <= UnityEngine.Screen.width && y >= 0 && y <= UnityEngine.Screen.height) items.Add((y, x, text));
		}
	}
}
