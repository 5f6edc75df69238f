using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes as the program does: a frame loop at 30 frames a second with input set
/// frame by frame. What the game and the stand-ins print is captured.
/// </summary>
public sealed class Host : IDisposable
{
	const float Frame = 1f / 30f;
	static WebApplication _server;
	static string _serverUrl;
	public static string AdsFile = Path.Combine(Path.GetTempPath(), "game-tests-ads.txt");
	readonly TextWriter _console = Console.Out;
	readonly StringWriter _output = new StringWriter();

	static Host() { Scenes.Register(); }

	/// <summary>Starts in the scene; with server, the game's web requests reach the stand-in servers.</summary>
	public Host(string scene, bool server = false)
	{
		Console.SetOut(TextWriter.Synchronized(_output));
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Guid.NewGuid() + ".json");
		PlayerPrefs.Reload();
		Time.timeScale = 1f;
		UnityEngine.Random.seed = 0;
		VolumeControllerBehaviour._musicVolume = VolumeControllerBehaviour._soundVolume = 1f;
		HttpClient.DefaultProxy = new WebProxy(server ? StartServer() : "http://127.0.0.1:9");
		Engine.SetMouse(Vector3.zero, false);
		Engine.Step(Frame);
		Engine.Load(scene);
	}

	static string StartServer()
	{
		if (_server == null)
		{
			if (!File.Exists(AdsFile)) File.WriteAllText(AdsFile, "http://shop.example/garden|blank.png|Garden Shop|Everything for your garden\n");
			_server = StandInServer.Build(new[] { "--ads", AdsFile });
			_server.Urls.Add("http://127.0.0.1:0");
			_server.StartAsync().GetAwaiter().GetResult();
			_serverUrl = _server.Urls.First();
		}
		return _serverUrl;
	}

	public string Output { get { return _output.ToString(); } }

	public void Dispose()
	{
		Console.SetOut(_console);
		File.Delete(PlayerPrefs.FilePath);
	}

	public void Step(Vector3 mouse, bool held)
	{
		Engine.SetMouse(mouse, held);
		Engine.Step(Frame);
	}

	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Frame); i++) Step(Input.mousePosition, false);
	}

	public void Tap(Vector3 p)
	{
		Step(p, true);
		Step(p, false);
	}

	public void Tap(string name) { Tap(Find(name)); }
	public void Tap(GameObject go) { Tap(At(go)); }

	public void Drag(float x1, float x2, float y = 150)
	{
		for (int i = 0; i <= 5; i++) Step(new Vector3(x1 + (x2 - x1) * i / 5, y, 0), true);
		Step(new Vector3(x2, y, 0), false);
	}

	public void Key(KeyCode key)
	{
		Engine.PressKey(key);
		Wait(Frame);
	}

	public void Send(string name, string method, string argument = null)
	{
		GameObject.Find(name).SendMessage(method, argument);
		Wait(Frame);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	public static MainManager Manager { get { return Get<MainManager>("Manager"); } }
	public static string Text(string name) { return Get<SpriteText>(name).Text; }
	public static int Points { get { return int.Parse(Text("Points")); } }

	/// <summary>The screen point of an object, as the example's show gives it.</summary>
	public static Vector3 At(string name) { return At(Find(name)); }

	public static Vector3 At(GameObject target)
	{
		if (Program.ScreenPoint(target.transform.position, out Vector3 p)) return p;
		throw new InvalidOperationException(target.name + " is off screen");
	}

	/// <summary>On screen and in front of every other collider there, as the gun picks.</summary>
	static bool Hittable(GameObject go)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		if (p.z <= 0 || p.x < 10 || p.x > Screen.width - 10 || p.y < 10 || p.y > Screen.height - 10) return false;
		RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(p));
		return hits.Length > 0 && hits.OrderBy(h => h.collider.transform.position.z).First().collider.gameObject == go;
	}

	/// <summary>Waits for the first active object whose name starts so that a tap can hit.</summary>
	public GameObject WaitFor(string prefix, float seconds = 15f)
	{
		for (float t = 0; t < seconds; t += Frame)
		{
			GameObject go = Engine.Objects.FirstOrDefault(o => o.name.StartsWith(prefix) && o.collider != null && o.collider.enabled && Hittable(o));
			if (go != null) return go;
			Wait(Frame);
		}
		throw new InvalidOperationException("no " + prefix);
	}

	/// <summary>Loads a level and runs its countdown, so that the gun is on.</summary>
	public static Host Round(string scene, bool server = false)
	{
		var host = new Host(scene, server);
		host.Wait(4.5f);
		return host;
	}

	/// <summary>An Easter round of one egg hit, run to the finish menu with the name typed in.</summary>
	public static Host Finished(string name, bool server = false)
	{
		Host host = Round("easterScene", server);
		host.Tap("Egg1");
		Manager._time = 0.01f;
		host.Wait(3.2f);
		Get<UITextField>("NameField").Text = name;
		return host;
	}
}
