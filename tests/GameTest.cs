// Test base: each test starts the program as host/ does (a fresh engine, Title built by host/'s
// builder, saved prefs in a file of its own) and drives it with host/'s commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stdout = Console.Out;
	readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		RankingServer.Start();
		Console.SetOut(log);
		Engine.Reset();
		PlayerPrefs.FilePath = prefs;
		Scenes.Register();
		Engine.LoadScene("Title");
		Engine.Frame();
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		Engine.Reset();
		File.Delete(prefs);
	}

	protected string Log { get { return log.ToString(); } }

	protected static string Scene { get { return Application.loadedLevelName; } }

	/// <summary>
	/// Runs host/'s commands and gives back what they printed.
	/// </summary>
	protected string Run(params string[] lines)
	{
		int start = log.GetStringBuilder().Length;
		foreach (string line in lines) {
			Commands.Run(line);
		}
		return log.ToString().Substring(start);
	}

	protected static GameObject Find(string name)
	{
		return Engine.FindAny(name);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return Engine.FindAny(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Find<UILabel>(name).text;
	}

	/// <summary>
	/// The program started again on the same saved prefs, read back from the file.
	/// </summary>
	protected void Restart()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = prefs;
		Engine.LoadScene("Title");
		Engine.Frame();
	}

	/// <summary>
	/// Opens GamePlay on a stage (zero-based), as the briefing's PLAY does.
	/// </summary>
	protected void Play(int stage)
	{
		GameManager.Inst.SetStageIndex(stage);
		Run("load GamePlay", "frames 5");
	}

	/// <summary>
	/// Screen point of a world point, as "X Y" for host/'s commands.
	/// </summary>
	protected static string At(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return ((int)s.x) + " " + ((int)s.y);
	}

	/// <summary>
	/// Takes a dynamite from the tray and lets go of it over a world point.
	/// </summary>
	protected void PlaceDynamite(Vector3 world)
	{
		Run("press DynamiteSprite(Clone) " + At(world), "frames 2", "touch " + At(world), "frames 3", "release", "frames 40");
	}

	/// <summary>
	/// Runs frames until a web request the game made has been answered.
	/// </summary>
	protected void FramesUntil(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++) {
			Engine.Frame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}
}

/// <summary>
/// The ranking server stand-in, started once on a free loopback port; the game reaches it through
/// http_proxy, as README says.
/// </summary>
public static class RankingServer
{
	static Process server;
	public static string Url;

	public static void Start()
	{
		if (server != null) {
			return;
		}
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		DirectoryInfo bin = new DirectoryInfo(AppContext.BaseDirectory);
		string config = bin.Parent.Name;
		string root = bin.Parent.Parent.Parent.Parent.FullName;
		string dll = Path.Combine(root, "stubs", "RankingServer", "bin", config, bin.Name, "RankingServer.dll");
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port);
		psi.RedirectStandardOutput = true;
		psi.UseShellExecute = false;
		server = Process.Start(psi);
		server.StandardOutput.ReadLine();
		AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
		Url = "http://127.0.0.1:" + port;
		Environment.SetEnvironmentVariable("http_proxy", Relay.Start(port));
	}

	public static string Ranking()
	{
		using (System.Net.Http.HttpClient c = new System.Net.Http.HttpClient()) {
			return c.GetStringAsync(Url + "/apps/dynamiter/showranking.php").Result;
		}
	}

	public static void Upload(string id, string name, int score, string country)
	{
		using (System.Net.Http.HttpClient c = new System.Net.Http.HttpClient()) {
			var form = new System.Net.Http.FormUrlEncodedContent(new[] {
				new System.Collections.Generic.KeyValuePair<string, string>("ID", id),
				new System.Collections.Generic.KeyValuePair<string, string>("PName", name),
				new System.Collections.Generic.KeyValuePair<string, string>("Score", score.ToString()),
				new System.Collections.Generic.KeyValuePair<string, string>("CheckDigit", "0"),
				new System.Collections.Generic.KeyValuePair<string, string>("Country", country),
			});
			c.PostAsync(Url + "/apps/dynamiter/setscore.php", form).Result.EnsureSuccessStatusCode();
		}
	}
}

/// <summary>
/// The game's proxy in the tests: it passes each request on to the ranking server stand-in, or,
/// while Canned is set, answers it with that text (a server answer the stand-in never gives).
/// </summary>
public static class Relay
{
	public static string Canned;
	static int target;

	public static string Start(int serverPort)
	{
		target = serverPort;
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		new Thread(() => {
			while (true) {
				TcpClient c = l.AcceptTcpClient();
				new Thread(() => Serve(c)) { IsBackground = true }.Start();
			}
		}) { IsBackground = true }.Start();
		return "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
	}

	static void Serve(TcpClient client)
	{
		using (client) {
			NetworkStream s = client.GetStream();
			System.Text.StringBuilder head = new System.Text.StringBuilder();
			while (!head.ToString().EndsWith("\r\n\r\n")) {
				int b = s.ReadByte();
				if (b < 0) {
					return;
				}
				head.Append((char)b);
			}
			if (Canned != null) {
				byte[] body = System.Text.Encoding.UTF8.GetBytes(Canned);
				byte[] h = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				s.Write(h, 0, h.Length);
				s.Write(body, 0, body.Length);
				return;
			}
			// One request a connection, so that Canned takes effect on the next request.
			using (TcpClient up = new TcpClient()) {
				up.Connect(IPAddress.Loopback, target);
				NetworkStream u = up.GetStream();
				byte[] h = System.Text.Encoding.ASCII.GetBytes(head.ToString().Replace("\r\n\r\n", "\r\nConnection: close\r\n\r\n"));
				u.Write(h, 0, h.Length);
				s.CopyToAsync(u);
				u.CopyTo(s);
			}
		}
	}
}
