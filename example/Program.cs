// The start: does Unity's part for the game's scripts. It builds the scenes in code (Scenes.cs),
// runs the frame loop at 30 frames a second of game time and turns typed commands into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Fixed game-time step that each Step advances; "wait 1" becomes Math.Round(1 / (1/30)) = 30
	/// frames.
	/// </summary>
	const float Frame = 1f / 30f;
	/// <summary>
	/// The current command line, shown on the debug display every step until the next command
	/// replaces it.
	/// </summary>
	static string _command = "";

	/// <summary>
	/// Scene builders are registered before the first load, which is the scene named by the first
	/// argument or else mainMenuScene. Lines are then read until input ends or a line reads "quit".
	/// </summary>
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "mainMenuScene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Text after '#' is dropped and the rest trimmed, so "tap 10 20 # play" becomes "tap
			// 10 20" and a comment-only line is skipped.
			line = line.Split('#')[0].Trim();
			if (line.Length == 0) continue;
			if (line == "quit") break;
			Console.WriteLine("> " + line);
			_command = line;
			// Empty entries are removed, so repeated spaces give no empty words; a[0] exists
			// because the trimmed line is not empty.
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		Engine.Quit();
	}

	/// <summary>
	/// Invariant culture reads "1.5" the same under any locale; malformed or missing numbers throw,
	/// and nothing here catches the exception.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>One frame; the debug display, where there is one, shows the command.</summary>
	static void Step(float x, float y, bool held)
	{
		// Looked up by name on every step, so whichever scene is loaded is searched; a scene
		// without a DebugDisplay object skips it.
		GameObject debug = GameObject.Find("DebugDisplay");
		if (debug != null) debug.GetComponent<DebugDisplay>().OnScreenMsg(_command);
		// The pointer position and button state are set before the frame runs, so that frame's
		// scripts see them.
		Engine.SetMouse(new Vector3(x, y, 0), held);
		Engine.Step(Frame);
	}

	static void Run(string[] a)
	{
		// Commands that only pass time step with this position, so the pointer stays where it was.
		Vector3 mouse = Input.mousePosition;
		switch (a[0])
		{
			case "load": Application.LoadLevel(a[1]); Step(mouse.x, mouse.y, false); break;
			// Seconds are rounded to frames: "wait 0.5" gives 15 frames, and anything under half a
			// frame gives none.
			case "wait": for (int i = 0; i < Math.Round(F(a[1]) / Frame); i++) Step(mouse.x, mouse.y, false); break;
			// One frame pressed and one released at the same point, which is a press and a release
			// without movement.
			case "tap": Step(F(a[1]), F(a[2]), true); Step(F(a[1]), F(a[2]), false); break;
			case "hold":
				// The bound is inclusive, so "hold 100 100 1" gives 31 pressed frames before the
				// release frame.
				for (int i = 0; i <= Math.Round(F(a[3]) / Frame); i++) Step(F(a[1]), F(a[2]), true);
				Step(F(a[1]), F(a[2]), false);
				break;
			case "drag":
				// Six pressed frames at fractions 0 to 5/5 of the way; "drag 0 0 100 0" presses at
				// x 0, 20, 40, 60, 80 and 100, then releases at 100.
				for (int i = 0; i <= 5; i++) Step(F(a[1]) + (F(a[3]) - F(a[1])) * i / 5, F(a[2]) + (F(a[4]) - F(a[2])) * i / 5, true);
				Step(F(a[3]), F(a[4]), false);
				break;
			// The key name must be a KeyCode member name; any other name makes Enum.Parse throw.
			case "key": Engine.PressKey(Enum.Parse<KeyCode>(a[1])); Step(mouse.x, mouse.y, false); break;
			// The text is set directly without a frame; the words after the name are joined by
			// single spaces, so runs of spaces collapse.
			case "type": Find(a[1])?.GetComponent<UITextField>().Text = string.Join(" ", a.Skip(2)); break;
			case "send":
				GameObject target = Find(a[1]);
				if (target == null) break;
				// More than three words pass the rest, joined, as one string argument; otherwise
				// the message carries no argument.
				if (a.Length > 3) target.SendMessage(a[2], string.Join(" ", a.Skip(3)));
				else target.SendMessage(a[2]);
				Step(mouse.x, mouse.y, false);
				break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command " + a[0]); break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	/// <summary>What the screen holds, and where a tap hits each object with a collider.</summary>
	static void Show()
	{
		// Prints 0 when there is no main camera.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera x {0:F2}", Camera.main != null ? Camera.main.transform.position.x : 0));
		foreach (GameObject go in Engine.Objects)
		{
			SpriteText text = go.GetComponent<SpriteText>();
			// Newlines become spaces so each text stays on one output line; the color is printed
			// only when it is not white.
			if (text != null) Console.WriteLine(go.name + ": " + text.Text.Replace("\n", " ") + (text.Color.Equals(Color.white) ? "" : " " + text.Color));
			UITextField field = go.GetComponent<UITextField>();
			if (field != null) Console.WriteLine(go.name + ": " + field.Text);
			UIStateToggleBtn toggle = go.GetComponent<UIStateToggleBtn>();
			if (toggle != null) Console.WriteLine(go.name + ": state " + toggle.StateNum);
			PackedSprite sprite = go.GetComponent<PackedSprite>();
			if (sprite != null && sprite.GetCurAnim() != null) Console.WriteLine(go.name + ": animation " + sprite.GetCurAnim().name + " frame " + sprite.CurFrame);
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio != null) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: volume {1:0.##}{2}", go.name, audio.volume, audio.isPlaying ? " playing" : ""));
			ParticleEmitter emitter = go.GetComponent<ParticleEmitter>();
			if (emitter != null) Console.WriteLine(go.name + (emitter.emit ? ": emitting" : ": stopped"));
			if (go.GetComponent<CloudBehaviour>() != null || go.GetComponent<BackgroundBehaviour>() != null || go.GetComponent<TreeShakeBehaviour>() != null || go.GetComponent<SantaKlausBehaviour>() != null || go.GetComponent<MoveToFinger>() != null)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: x {1:F1} turned {2:F1}", go.name, go.transform.position.x, go.transform.rotation.eulerAngles.z));
			Collider collider = go.collider;
			Renderer renderer = go.renderer;
			// Only objects with an enabled collider and no renderer, or an enabled one, are
			// listed, with the point a tap command would use.
			if (collider != null && collider.enabled && (renderer == null || renderer.enabled)) Console.WriteLine(go.name + " at " + ScreenPoint(go.transform.position));
		}
		foreach (string drawn in Engine.Drawn) Console.WriteLine(drawn);
	}

	static string ScreenPoint(Vector3 world)
	{
		// Rounded to whole pixels.
		return ScreenPoint(world, out Vector3 p) ? string.Format(CultureInfo.InvariantCulture, "{0:F0} {1:F0}", p.x, p.y) : "off screen";
	}

	/// <summary>The screen point of a world point, through the first camera that sees it.</summary>
	public static bool ScreenPoint(Vector3 world, out Vector3 point)
	{
		// Cameras are tried in Engine.Objects order, and the first that puts the point in front of
		// it (z > 0) and inside the screen, edges included, wins.
		foreach (GameObject go in Engine.Objects)
		{
			Camera cam = go.camera;
			if (cam == null) continue;
			Vector3 p = cam.WorldToScreenPoint(world);
			point = new Vector3(p.x, p.y, 0);
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return true;
		}
		// On failure the point is zero, not the last camera's projection.
		point = Vector3.zero;
		return false;
	}
}
