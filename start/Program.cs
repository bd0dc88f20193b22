using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start program: does the engine host's part. It sets the application paths and the gateway
/// setting, builds the scene, runs frames in real time and takes typed commands on standard input,
/// one a line, as the device's screen and fingers: wait SECONDS, click PATH, type PATH TEXT,
/// key KEYCODE, tap X Y, drag X Y DX DY, zoom DELTA, pause, resume, sample NAME [FIELD=TABLE ...],
/// screen [PATH], quit. End of input quits.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string repo = AppContext.BaseDirectory;
		while (repo != null && !Directory.Exists(Path.Combine(repo, "StreamingAssets"))) {
			repo = Path.GetDirectoryName(repo.TrimEnd('/'));
		}
		string gateway = null, home = Path.Combine(repo ?? ".", "run");
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			case "--tables":
				Tables.makeAll(args[i + 1]);
				return 0;
			case "--gateway":
				gateway = args[i + 1];
				break;
			case "--home":
				home = args[i + 1];
				break;
			case "--channel":
				SCfg.channel = args[i + 1];
				break;
			case "--platform":
				// The device played (LinuxPlayer, Android, ...): the back key works on Android.
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
				break;
			}
		}
		if (gateway == null || repo == null) {
			Console.Error.WriteLine("usage: Start --gateway HOST:PORT [--home DIR] [--channel NAME] [--platform NAME]");
			return 2;
		}
		setUp(gateway, Path.Combine(repo, "StreamingAssets"), home);
		run(Console.In, Console.Out);
		return 0;
	}

	/// <summary>
	/// Points the game at the gateway, sets the application paths and builds the scene.
	/// </summary>
	public static void setUp(string gateway, string streamingAssets, string home)
	{
		EngineHost.Reset();
		// A new start of the program: nothing loaded, nobody logged in yet.
		GLVar.isFinishCfgData = GLVar.isLogined = false;
		GLVar.uid = string.Empty;
		// Nor the last run's village, whose buildings the next one's set-up would put away.
		STown.buildings.Clear();
		UIPLoading.lastServer1 = new KocServer();
		UIPLoading.lastServer2 = new KocServer();
		UIPLoading.selecetedServer = null;
		// No report of the last run's attack is still waiting on its timer.
		FData.init();
		Directory.CreateDirectory(home);
		Application.streamingAssetsPath = streamingAssets;
		Application.persistentDataPath = home;
		Application.dataPath = home;
		string[] hp = gateway.Split(':');
		SCfg.NetConfig.entryHost = hp[0];
		SCfg.NetConfig.entryPort = int.Parse(hp[1]);
		Scene.build();
	}

	/// <summary>
	/// Runs frames in real time; between frames it takes the next command once the last one is
	/// done. Ends on quit, on Application.Quit, or when the input ends.
	/// </summary>
	public static void run(TextReader input, TextWriter output)
	{
		Queue<string> lines = new Queue<string>();
		bool ended = false;
		Thread reader = new Thread(() => {
			string l;
			while ((l = input.ReadLine()) != null) {
				lock (lines) lines.Enqueue(l);
			}
			lock (lines) ended = true;
		});
		reader.IsBackground = true;
		reader.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double next = 0, waitUntil = 0;
		while (!EngineHost.quitRequested) {
			if (clock.Elapsed.TotalSeconds >= waitUntil) {
				string cmd = null;
				lock (lines) {
					if (lines.Count > 0) {
						cmd = lines.Dequeue();
					} else if (ended) {
						break;
					}
				}
				if (cmd != null) {
					waitUntil = clock.Elapsed.TotalSeconds + command(cmd, output);
					continue;
				}
			}
			EngineHost.Step();
			next += EngineHost.frameStep;
			double sleep = next - clock.Elapsed.TotalSeconds;
			if (sleep > 0) {
				Thread.Sleep((int)(sleep * 1000));
			} else {
				next = clock.Elapsed.TotalSeconds;
			}
		}
		output.Flush();
	}

	/// <summary>Carries out one command; returns how many seconds to run before the next.</summary>
	static double command(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return 0;
		}
		try {
			switch (w[0]) {
			case "wait":
				return double.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture);
			case "click":
				UICamera.Click(target(line.Substring(6).Trim()));
				return 0;
			case "type":
				// The path may hold spaces ("UI Root/..."): it ends at the first space after which an object is found.
				string rest = line.Trim().Substring(4).Trim();
				int cut = -1;
				do {
					cut = rest.IndexOf(' ', cut + 1);
				} while (cut >= 0 && Scene.find(rest.Substring(0, cut)) == null);
				GameObject go = target(cut < 0 ? rest : rest.Substring(0, cut));
				UICamera.selectedObject = go;
				UICamera.Notify(go, "OnInput", cut < 0 ? string.Empty : rest.Substring(cut + 1));
				return 0;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				Input.SetKey(k, true);
				EngineHost.Step();
				Input.SetKey(k, false);
				return 0;
			case "pause":
			case "resume":
				// The device sends the game to the background and back.
				foreach (Transform r in Scene.roots()) {
					r.gameObject.BroadcastMessage("OnApplicationPause", w[0] == "pause", SendMessageOptions.DontRequireReceiver);
				}
				return 0;
			case "sample":
				sample(line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
				return 0;
			case "tap":
				tap(float.Parse(w[1]), float.Parse(w[2]));
				return 0;
			case "drag":
				string[] d = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				drag(float.Parse(d[1]), float.Parse(d[2]), float.Parse(d[3]), float.Parse(d[4]));
				return 0;
			case "slide":
				// A finger moves the slider at PATH to VALUE (0 empty .. 1 full).
				string slide = line.Trim();
				int at = slide.LastIndexOf(' ');
				target(slide.Substring(6, at - 6).Trim()).GetComponent<UISlider>().sliderValue = float.Parse(slide.Substring(at + 1), System.Globalization.CultureInfo.InvariantCulture);
				return 0;
			case "zoom":
				UICamera.Notify(SCfg.self.panelScreemProc, "OnScroll", float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
				return 0;
			case "screen":
				screen(w.Length > 1 ? line.Substring(7).Trim() : null, output);
				return 0;
			case "quit":
				EngineHost.quitRequested = true;
				return 0;
			}
			output.WriteLine("? unknown command: " + line);
		} catch (Exception e) {
			output.WriteLine("? " + line + ": " + e.Message);
		}
		return 0;
	}

	/// <summary>
	/// sample NAME [FIELD=TABLE ...]: places the script NAME on a new object of that name, each
	/// named TextAsset input holding a table (a .tsv under StreamingAssets) in its B2 bytes.
	/// </summary>
	static void sample(string[] w)
	{
		Component c = Scene.place(w[1]);
		foreach (string input in w.Skip(2)) {
			string[] kv = input.Split('=');
			string tsv = Path.Combine(Application.streamingAssetsPath, kv[1]);
			byte[] b = Tables.make(Path.GetFileNameWithoutExtension(tsv), File.ReadAllLines(tsv));
			c.GetType().GetField(kv[0]).SetValue(c, new TextAsset(b));
		}
	}

	static GameObject target(string path)
	{
		GameObject go = Scene.findOrButton(path);
		if (go == null || !go.activeInHierarchy) {
			throw new ArgumentException("no active object at " + path);
		}
		return go;
	}

	/// <summary>
	/// A touch on the map at screen point x, y: the object under it (by the main camera's ray)
	/// gets the press, release and click, or the map background when nothing is hit.
	/// </summary>
	static void tap(float x, float y)
	{
		UICamera.Click(under(x, y));
	}

	static GameObject under(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		RaycastHit hit;
		Camera cam = Camera.main;
		return cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)
			? hit.collider.gameObject : SCfg.self.background.gameObject;
	}

	/// <summary>
	/// A finger put down at screen point x, y, moved by dx, dy in steps of about 10 pixels and
	/// lifted: the object under it gets the press, the drags and the release (no click); the
	/// full-screen drag panel behind the map (SCfg.panelScreemProc) gets the drags while it is
	/// active, and pans the camera.
	/// </summary>
	static void drag(float x, float y, float dx, float dy)
	{
		GameObject go = under(x, y);
		UICamera.Press(go);
		int n = Math.Max(1, (int)(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 10));
		for (int i = 1; i <= n; i++) {
			Input.mousePosition = new Vector3(x + dx * i / n, y + dy * i / n, 0);
			UICamera.Drag(go, new Vector2(dx / n, dy / n));
			if (SCfg.self.panelScreemProc.activeInHierarchy) {
				UICamera.Drag(SCfg.self.panelScreemProc, new Vector2(dx / n, dy / n));
			}
		}
		UICamera.Lift(go);
	}

	/// <summary>
	/// Prints the active objects (under path, or all) with their label texts and sprite names, the
	/// top panel and the floating HUD texts.
	/// </summary>
	static void screen(string path, TextWriter output)
	{
		NAbsPanel top = NPanelManager.topPanel;
		output.WriteLine("== screen: top panel " + (top == null ? "none" : top.gameObject.name));
		if (path != null) {
			print(target(path).transform, 0, output);
		} else {
			foreach (Transform r in Scene.roots()) {
				if (r.gameObject.activeInHierarchy) {
					print(r, 0, output);
				}
			}
		}
		if (SCfg.self != null && SCfg.self.hudtxt != null) {
			foreach (HUDText.Entry e in SCfg.self.hudtxt.entries) {
				output.WriteLine("hud: " + e.text);
			}
		}
		output.WriteLine("==");
		output.Flush();
	}

	static void print(Transform t, int depth, TextWriter output)
	{
		StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(Scene.pathName(t));
		// GetComponents, unlike GetComponent, does not add a missing stand-in widget.
		UILabel[] labels = t.GetComponents<UILabel>();
		UISprite[] sprites = t.GetComponents<UISprite>();
		if (labels.Length > 0 && !string.IsNullOrEmpty(labels[0].text)) {
			sb.Append(" \"").Append(labels[0].text.Replace("\n", "\\n")).Append('"');
		}
		if (sprites.Length > 0 && !string.IsNullOrEmpty(sprites[0].spriteName)) {
			sb.Append(" [").Append(sprites[0].spriteName).Append(']');
		}
		// A tint other than white (a red footprint on a blocked tile, a red price) as #RRGGBB.
		UIWidget tint = labels.Length > 0 ? (UIWidget)labels[0] : sprites.Length > 0 ? sprites[0] : t.GetComponents<UIWidget>().FirstOrDefault();
		if (tint != null && (tint.color.r < 1 || tint.color.g < 1 || tint.color.b < 1)) {
			sb.Append(" #").Append(((int)(tint.color.r * 255)).ToString("X2")).Append(((int)(tint.color.g * 255)).ToString("X2")).Append(((int)(tint.color.b * 255)).ToString("X2"));
		}
		SMapUnit[] unit = t.GetComponents<SMapUnit>();
		if (unit.Length > 0 && Camera.main != null) {
			Vector3 at = Camera.main.WorldToScreenPoint(t.position), p = t.localPosition - unit[0].InitXY;
			Vector2 tile = STown.getByMapXy(p.x, p.y);
			sb.Append(" <tile ").Append(Mathf.RoundToInt(tile.x)).Append(',').Append(Mathf.RoundToInt(tile.y))
				.Append(" at ").Append(Mathf.RoundToInt(at.x)).Append(',').Append(Mathf.RoundToInt(at.y)).Append('>');
		}
		List<string> buttons = Scene.buttons(t.gameObject);
		foreach (Transform c in t) {
			buttons.Remove(c.name);
		}
		if (buttons.Count > 0) {
			sb.Append(" {").Append(string.Join(" ", buttons)).Append('}');
		}
		output.WriteLine(sb.ToString());
		foreach (Transform c in t) {
			if (c.gameObject.activeSelf) {
				print(c, depth + 1, output);
			}
		}
	}
}
