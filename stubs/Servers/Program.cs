// Stand-in for the game's web servers: the ad server (getadd.php), the event log (logEvent.php) and
// the highscore server (addscorelevel2.php, displaylevel10.php). It answers by path whatever host a
// request names, so the game's URLs stay as written and reach it through http_proxy. Scores and
// events are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public class Score
{
	public string Name;
	public int Value;
	public int Level;
	public int DeviceType;
	public DateTime Time;
}

public static class StandInServer
{
	public static void Main(string[] args)
	{
		WebApplication app = Build(args);
		app.Run("http://127.0.0.1:" + (app.Configuration["port"] ?? "8080"));
	}

	/// <summary>The server with its routes; settings: port (8080), key (the highscore hash key) and ads (the ad file).</summary>
	public static WebApplication Build(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		WebApplication app = builder.Build();
		string key = app.Configuration["key"] ?? "YOUR_SECRET_KEY";
		string dir = AppContext.BaseDirectory;
		string adsFile = app.Configuration["ads"] ?? Path.Combine(dir, "ads.txt");
		int nextAd = 0;
		var scores = new List<Score>();

		app.MapGet("/unitytest/ads/getadd.php", (HttpRequest r) =>
		{
			Console.WriteLine("ad request " + r.QueryString);
			string[] ads = File.ReadAllLines(adsFile).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
			string[] ad = ads[nextAd++ % ads.Length].Split('|');
			if (ad.Length > 1) ad[1] = "http://" + r.Host + "/unitytest/ads/images/" + ad[1];
			return string.Join("\r\n", ad) + "\r\n";
		});
		app.MapGet("/unitytest/ads/images/{file}", (string file) => Results.File(Path.Combine(dir, Path.GetFileName(file)), "image/png"));

		app.MapGet("/appdata/events/logEvent.php", (string appId, string category, string text, string platform, string details) =>
		{
			Console.WriteLine("event appId=" + appId + " category=" + category + " text=" + text + " platform=" + platform + " details=" + details);
			return "OK";
		});

		app.MapGet("/scores/addscorelevel2.php", (string name, int score, int level, int devicetype, string hash) =>
		{
			if (hash != Md5(name + score + key)) return Results.Text("wrong hash", statusCode: 403);
			lock (scores) scores.Add(new Score { Name = name, Value = score, Level = level, DeviceType = devicetype, Time = DateTime.UtcNow });
			Console.WriteLine("score " + name + " " + score + " level " + level + " device " + devicetype);
			return Results.Text("OK");
		});

		app.MapGet("/scores/displaylevel10.php", (string name, int score, int level) =>
		{
			DateTime now = DateTime.UtcNow;
			DateTime weekStart = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
			List<Score> ever;
			lock (scores) ever = scores.Where(s => s.Level == level).OrderByDescending(s => s.Value).ThenBy(s => s.Time).ToList();
			var periods = new[] { ever.Where(s => s.Time >= now.Date).ToList(), ever.Where(s => s.Time >= weekStart).ToList(), ever };
			var parts = periods.Select(p => Lines(p.Take(10))).ToList();
			var places = new List<int>();
			foreach (List<Score> p in periods)
			{
				// The asked entry's index, or where its score would stand.
				int at = p.FindIndex(s => s.Name == name && s.Value == score);
				if (at < 0) at = p.Count(s => s.Value > score);
				places.Add(at + 1);
				parts.Add(Lines(p.Skip(Math.Max(0, at - 5)).Take(10)));
			}
			return string.Join("___SETTING___", parts) + "___SETTING___\r\n" + string.Join("\r\n", places) + "\r\n";
		});
		return app;
	}

	/// <summary>An entry a line; an empty list is a bare CRLF, so that no part is empty.</summary>
	static string Lines(IEnumerable<Score> list)
	{
		string lines = string.Concat(list.Select(s => s.Name + ";score:" + s.Value + ";devicetype:" + s.DeviceType + "\r\n"));
		return lines.Length > 0 ? lines : "\r\n";
	}

	static string Md5(string s)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}
}
