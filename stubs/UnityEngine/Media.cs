// Stand-in for the Unity engine's web requests, textures, immediate GUI, sound and particles
// (UnityEngine). Nothing is drawn or heard: what is drawn is recorded for the host, and each sound
// and particle burst is printed.
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	/// <summary>Fetches its URL with HttpClient in the constructor, through the http_proxy setting.</summary>
	public class WWW
	{
		readonly int _frame = Engine._frameCount;
		public bool isDone { get { return Engine._frameCount > _frame; } }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>
		/// The download blocks the constructor until it answers or 10 seconds pass, and isDone
		/// becomes true on the next frame whatever happened; Unity's WWW downloads in the
		/// background and is done only when the transfer ends.
		/// </summary>
		public WWW(string url)
		{
			bytes = new byte[0];
			try
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		/// <summary>Takes the size from the PNG header; anything else gives Unity's 8 x 8 error image.</summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
			bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
			texture.width = png ? ReadInt(16) : 8;
			texture.height = png ? ReadInt(20) : 8;
		}

		int ReadInt(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
		public void Apply() { }
	}

	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>Records what is drawn; a button is pressed on the frame the mouse goes down inside it.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		static Rect OnScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}

		static void Record(string kind, string content, Rect r)
		{
			string alpha = color.a < 1f ? string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", color.a) : "";
			Engine.Drawn.Add(kind + " \"" + content + "\" at " + OnScreen(r) + alpha);
		}

		static string Name(Texture t) { return t == null ? "none" : t.name ?? t.width + "x" + t.height; }

		public static void Label(Rect position, string text) { Record("label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, position); }
		public static string TextArea(Rect position, string text, GUIStyle style) { Record("text", text, position); return text; }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", Name(image), position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button("button", Name(image), position); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button("button", text, position); }

		/// <summary>
		/// This gives true on the frame the mouse goes down over the button; Unity's GUI.Button
		/// gives true when the mouse is released over it.
		/// </summary>
		static bool Button(string kind, string content, Rect position)
		{
			Record(kind, content, position);
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && OnScreen(position).Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>No sound: each play prints "sound" with the clip's name and volume.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true from here on; Unity clears it when the clip finishes.
			isPlaying = true;
			Print(clip, volume);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Print(clip, volume); }

		static void Print(AudioClip clip, float volume)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} (volume {1:0.##})", clip == null ? "none" : clip.name, volume));
		}
	}

	public class ParticleSystem : Component
	{
		public void Emit(int count) { Console.WriteLine("particles " + name + " " + count); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
