// The start: loads "Menu 1" as the Unity player would, then reads one command a line from
// standard input and does the engine's part for it (messages, keys, taps, frames), printing the
// game's log as it happens.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const string Help = @"commands:
  send <object> <message> [args]  a button message to the named object (args for a method that takes them)
  key escape|menu                 the key goes up in the next frame
  tap <x> <y>                     a touch at that screen point in the next frame
  wait <seconds>                  runs frames for that long
  show                            the scene, the panels on screen and the texts shown
  server on|off                   the game's server reachable or not
  hunt won|lost|bitten <cash> <gold> <headshots>  ends the hunt with those values
  quit";

	public static void Main()
	{
		Host.Logged += line => Console.WriteLine("  " + line);
		Host.SceneBuilder = Scenes.Build;
		Host.LoadScene("Menu 1");
		Host.Step();
		Console.WriteLine(Help);
		string line;
		// Reading stops at the end of input, where ReadLine returns null, or on the quit command.
		while((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries drops repeated spaces, so a blank or all-space line gives no
			// words and reprints the help.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Console.WriteLine("> " + line.Trim());
			if(words.Length == 0)
			{
				Console.WriteLine(Help);
				continue;
			}
			try
			{
				if(words[0] == "quit")
					break;
				Run(words);
			}
			catch(Exception e)
			{
				// Parse errors, missing words and failed calls all land here, and the loop goes
				// on. An exception thrown through MethodInfo.Invoke arrives wrapped in a
				// TargetInvocationException, so its InnerException is shown instead, cut to its
				// first line.
				Console.WriteLine("  EXCEPTION: " + (e.InnerException ?? e).ToString().Split('\n')[0]);
			}
		}
	}

	static void Run(string[] words)
	{
		// After acting, send, key, tap and hunt each call Host.Step. Wait hands its seconds to
		// Host.Run, and show and server do not step. An unknown word reprints the help.
		switch(words[0])
		{
		case "send":
			Send(words[1], words[2], words.Skip(3).ToArray());
			Host.Step();
			break;
		case "key":
			// Any word other than menu presses Escape.
			Host.PressKey(words[1] == "menu" ? KeyCode.Menu : KeyCode.Escape);
			Host.Step();
			break;
		case "tap":
			Host.Tap(float.Parse(words[1]), float.Parse(words[2]));
			Host.Step();
			break;
		case "wait":
			Host.Run(float.Parse(words[1]));
			break;
		case "show":
			Show();
			break;
		case "server":
			// Any word other than on makes the server unreachable.
			GameServer.Reachable = words[1] == "on";
			break;
		case "hunt":
			EndHunt(words[1], int.Parse(words[2]), int.Parse(words[3]), int.Parse(words[4]));
			Host.Step();
			break;
		default:
			Console.WriteLine(Help);
			break;
		}
	}

	/// <summary>Stands in for the end of a hunt's play: its per-hunt values, then the result screen.</summary>
	public static void EndHunt(string result, int cash, int gold, int headShots)
	{
		// Only won clears isGameOver, and only bitten sets isDeadByBite, so any other word counts
		// as a plain loss.
		Constants.isGameOver = result != "won";
		Constants.isDeadByBite = result == "bitten";
		Constants.currentCash = cash;
		Constants.currentCoin = gold;
		Constants.HeadShots = headShots;
		// First throws when the scene has no LevelWinFail object, and Scenes builds one only for
		// ShipLevel scenes.
		Host.objects.First(o => o.name == "LevelWinFail").SetActive(true);
	}

	static void Send(string objectName, string message, string[] args)
	{
		// Ordering by the negated flag puts active objects first, because false sorts before true.
		// An inactive duplicate is used only when no active object has that name.
		GameObject go = Host.objects.Where(o => o.name == objectName).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
		if(go == null)
		{
			Console.WriteLine("  no object named " + objectName);
			return;
		}
		if(args.Length == 0)
		{
			go.SendMessage(message);
			return;
		}
		foreach(Component c in go.GetComponents<Component>())
		{
			// The first method, public or non-public, with the message's name and as many
			// parameters as given words is used. Components are searched in GetComponents order.
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
			if(m != null)
			{
				// Convert.ChangeType turns each word into its parameter's type, so the word 3
				// becomes the int 3 for an int parameter.
				m.Invoke(c, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
				return;
			}
		}
		Console.WriteLine("  no receiver for " + message);
	}

	static void Show()
	{
		Console.WriteLine("  scene: " + Application.loadedLevelName);
		var active = Host.objects.Where(o => o.activeInHierarchy).ToList();
		// A panel counts as on screen when its local position equals positions[0], the on-screen
		// spot in the positions Scenes.Place builds.
		Console.WriteLine("  on screen: " + string.Join(", ", active.Select(o => o.GetComponent<AnimateTweenUsingPositionArray>())
			.Where(p => p != null && p.transform.localPosition == p.positions[0]).Select(p => p.name)));
		// Empty texts are left out, and line breaks become slashes so that each text stays on one
		// printed line.
		foreach(TextMesh t in active.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null && t.text != ""))
			Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
	}
}
