/*
 * Drives the game from a console: it registers the scenes, starts the main menu through Host, then
 * reads one command per line and turns it into a simulated click, tap, swipe, key press or elapsed
 * time. Find resolves the object a command names. Swipe sends a drag to Host. Show prints a
 * snapshot of the scene and the game's state, once at start and again on request. Scenes.Register
 * must run before Host.Start, and the random seed is fixed after the first scene starts, so a
 * script replays the same game.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
	/// <summary>
	/// Starts the game on its main menu and plays it from commands read line by line, typed or piped
	/// in as a script: click, tap, swipe, key, wait, show, quit. Lines starting with # are comments.
	/// </summary>
	static class Program
	{
		const string Help = "commands: click <object name or path>, tap <object name or path>, swipe <left|right>, key <KeyCode>, wait <seconds>, show, quit";

		static void Main()
		{
			// Makes number formatting independent of the machine's culture, so the decimals Show
			// prints read "1.5s" everywhere and never "1,5s".
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			// Read once: redirected input means a script, so the prompt and help are left out and
			// each command is echoed instead, keeping the transcript readable.
			bool piped = Console.IsInputRedirected;
			Scenes.Register();
			Host.Start("MainMenu");
			// The same script plays the same game.
			UnityEngine.Random.InitState(1);
			Host.Step();
			if (!piped)
				Console.WriteLine(Help);
			Show();
			while (true)
			{
				if (!piped)
					Console.Write("> ");
				string line = Console.ReadLine();
				// A null line means the input has ended, which ends a piped script even without
				// quit.
				if (line == null || line.Trim() == "quit")
					return;
				line = line.Trim();
				// Blank lines and # lines are skipped before the echo, so they never appear in a
				// piped transcript.
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				if (piped)
					Console.WriteLine("> " + line);
				int space = line.IndexOf(' ');
				// Splits at the first space: "click PanelWin/ButtonMenu" gives command click and
				// arg PanelWin/ButtonMenu, and a word alone gives an empty arg.
				string command = space < 0 ? line : line.Substring(0, space), arg = space < 0 ? "" : line.Substring(space + 1).Trim();
				// Taken before the command runs, so any scene change the command causes can be
				// reported after it.
				string scene = SceneManager.GetActiveScene().name;
				try
				{
					switch (command)
					{
						// Each input command is followed by one Step, so its effect is processed
						// before the next line is read; swipe steps by itself and wait runs for
						// its own time.
						case "click": Host.Click(Find(arg)); Host.Step(); break;
						case "tap": Host.Tap(Find(arg)); Host.Step(); break;
						case "swipe": Swipe(arg); break;
						// Case-insensitive, so "key escape" and "key Escape" both parse; an
						// unknown name throws and is reported below.
						case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Host.Step(); break;
						case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
						case "show": Show(); break;
						default: Console.WriteLine(Help); break;
					}
				}
				catch (Exception e)
				{
					// Any failure, such as no matching object, a bad key name or an unparsable
					// number, prints only its message, and the loop goes on with the next line.
					Console.WriteLine(e.Message);
				}
				if (SceneManager.GetActiveScene().name != scene)
					Console.WriteLine("now in " + SceneManager.GetActiveScene().name);
			}
		}

		/// <summary>
		/// The active object with that name or path end ("PanelWin/ButtonMenu"); an interactable button
		/// or an object in the camera's view is preferred when several match.
		/// </summary>
		static GameObject Find(string name)
		{
			GameObject best = null;
			// Starts below the lowest possible score, so the first match is always taken.
			int bestScore = -1;
			foreach (var t in Object.FindObjectsOfType<Transform>())
			{
				// Matches by exact name or by path ending, so "PanelWin/ButtonMenu" matches
				// "Canvas/PanelWin/ButtonMenu" but not "Canvas/PanelLoose/ButtonMenu".
				if (t.name != name && !Path(t).EndsWith("/" + name))
					continue;
				var button = t.GetComponent<Selectable>();
				// Without a main camera every candidate projects to zero, fails the z > 0 test and
				// gets no visibility point.
				Vector3 p = Camera.main ? Camera.main.WorldToScreenPoint(t.position) : Vector3.zero;
				// An interactable Selectable scores 2, plus 1 when its position projects inside
				// the screen in front of the camera. So an interactable button off screen (2)
				// beats a plain object on screen (1). On a tie the first one found is kept,
				// because only a higher score replaces it.
				int score = (button && button.interactable ? 2 : 0) + (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height ? 1 : 0);
				if (score > bestScore)
				{
					best = t.gameObject;
					bestScore = score;
				}
			}
			if (!best)
				throw new ArgumentException("no active object " + name);
			return best;
		}

		/// <summary>
		/// A finger dragged from the screen's middle to the left or right: a press, a move and a release, a
		/// frame each. 200 pixels, as a release near the press counts as a click.
		/// </summary>
		static void Swipe(string side)
		{
			// Any side other than left or right throws before any input is sent.
			int dx = side == "left" ? -200 : side == "right" ? 200 : throw new ArgumentException("swipe left or swipe right");
			// Integer halves: on a screen 1080 wide the drag starts at x 540 and ends at 340 for
			// left.
			var from = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			var to = from + new Vector3(dx, 0, 0);
			Host.SetMouse(from, true);
			Host.SetMouse(to, true);
			Host.SetMouse(to, false);
			// One step for each of the three pointer states set above.
			for (int i = 0; i < 3; i++)
				Host.Step();
		}

		static string Path(Transform t)
		{
			// Builds the path from the root down by recursion, e.g. Canvas/PanelWin/ButtonMenu,
			// which is the form Find compares against.
			return t.parent ? Path(t.parent) + "/" + t.name : t.name;
		}

		/// <summary>
		/// The scene, the texts and buttons on screen, and the state of the scene's key objects.
		/// </summary>
		static void Show()
		{
			var s = new StringBuilder();
			// The time scale is printed only when it differs from 1.
			s.AppendFormat("[{0}] time {1:0.0}s{2}, stars {3}\n", SceneManager.GetActiveScene().name, Time.time,
				Time.timeScale == 1 ? "" : ", time scale " + Time.timeScale.ToString("0.00"), PlayerPrefs.GetInt("starsCount"));
			Line(s, "texts", Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text)).Select(t => t.name + " \"" + t.text.Trim().Replace('\n', ' ') + "\""));
			Line(s, "buttons", Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name));
			// The game, car and train lines appear only in scenes that have a GameController
			// instance.
			var game = GameController.instance;
			if (game)
			{
				Line(s, "game", Object.FindObjectsOfType<Barrier>().Select(b => b.name + " " + b.currentBarrierState).Prepend(game.currentGameState.ToString()));
				// Lists only cars in use on a path. Each car reports the coordinate it travels
				// along: a car facing mostly along x (|forward.x| above 0.5) shows x, and any
				// other shows z.
				Line(s, "cars", game.list_Cars.Where(c => !c.isCarFree && c.currentWayPath).Select(c => c.currentWayPath.name + (Mathf.Abs(c.transform.forward.x) > 0.5f ? " x=" + c.transform.position.x.ToString("0") : " z=" + c.transform.position.z.ToString("0"))));
				Line(s, "trains", game.list_Trains.Where(t => !t.isCarFree).Select(t => t.name + " x=" + t.transform.position.x.ToString("0")));
			}
			// A map item's stars are its child Animators whose names start with Star and whose
			// enabled or Trigger bool is set.
			Line(s, "levels", Object.FindObjectsOfType<MapItem>().Select(m => m.currentLevelName + "_" + m.currentHard + (m.isLevelUnlocked ? " open " : " locked ")
				+ m.GetComponentsInChildren<Animator>().Count(a => a.name.StartsWith("Star") && (a.GetBool("enabled") || a.GetBool("Trigger"))) + "*"));
			Line(s, "meshes", Object.FindObjectsOfType<MeshFilter>().GroupBy(f => f.transform.root.name).Select(g => g.Key + " " + g.Count() + " (" + g.Sum(f => f.mesh.vertices.Length) + " vertices)"));
			Line(s, "ads", BannerView.all.Where(b => b.visible).Select(b => "banner " + b.position)
				.Concat(new[] { "interstitials " + InterstitialAd.shows, "rewarded " + RewardedAd.shows }));
			Line(s, "reminders", NativeNotifications.scheduled.Select(n => "\"" + n.message + "\" " + n.targetTime.ToString("ddd HH:mm")));
			Line(s, "opened", Host.OpenedUrls);
			Line(s, "sounds", Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.clip).Select(a => a.clip.name));
			Line(s, "cows", Object.FindObjectsOfType<Animator>().Where(a => a.GetComponent<CowController>() || a.GetComponent<SingleCowController>())
				.Select(a => a.name + (a.GetBool("isDead") ? " dead" : a.GetBool("isWalking") ? " walking" : " standing") + " z=" + a.transform.position.z.ToString("0")));
			Line(s, "effects", Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("Confetti")).Select(t => t.name));
			Line(s, "leaderboards", PlayGamesPlatform.scores.Select(p => p.Key + " best " + p.Value + (PlayGamesPlatform.shownLeaderboards.Contains(p.Key) ? " (shown)" : "")));
			var shop = Object.FindObjectOfType<ShopController>();
			if (shop)
			{
				// Shows only the item the shop's selector is on.
				var item = shop.list_Items[shop.currentSelectorCounter];
				Line(s, "shop", new[] { item.name + (item.IsItemUnlocked() ? " (owned)" : " for " + item.price + " stars") });
			}
			Console.Write(s);
		}

		static void Line(StringBuilder s, string title, IEnumerable<string> items)
		{
			// Materialized once, so the count check and the join enumerate the query a single
			// time; an empty list adds no line at all.
			var list = items.ToList();
			if (list.Count > 0)
				s.Append("  ").Append(title).Append(": ").AppendLine(string.Join(", ", list));
		}
	}
}
