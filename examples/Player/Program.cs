/*
 * Runs the game's scenes headless through EngineHost. It registers each type tagged with
 * UISceneNameAttribute under that name, loads the start scene, then steps frames until quit. A
 * background thread queues standard-input lines, and the loop takes one only after the previous
 * command's frame budget is spent. Commands name objects by slash-separated addresses, which Show
 * rebuilds from the live hierarchy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.Player
{
	/// <summary>
	/// Does what the Unity player does for the game: sets the folders, registers the scenes of the build settings,
	/// loads the first scene and runs frames at 1/60 s, and sends the commands typed on standard input as input.
	/// Usage: Player [--documents DIR] [SCENE]
	/// </summary>
	internal static class Program
	{
		private const float kFrame = 1f / 60f;
		/// <summary>
		/// 15 frames, a quarter second of game time, run after each input command; it is also the
		/// initial budget, so the first scene gets 15 frames before any command.
		/// </summary>
		private const int kFramesAfterCommand = 15;
		private static readonly Dictionary<string, GameObject> Addresses = new Dictionary<string, GameObject>();

		private static int Main(string[] args)
		{
			string documents = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".shadowpuzzles");
			string scene = "Menu";
			for (int i = 0; i < args.Length; i++)
			{
				// "--documents" with no value after it falls to the else branch and becomes the
				// scene name; the last bare argument wins.
				if (args[i] == "--documents" && i + 1 < args.Length)
					documents = args[++i];
				else
					scene = args[i];
			}
			Directory.CreateDirectory(documents);
			EngineHost.SetFolders(AppContext.BaseDirectory, documents);
			foreach (Type type in typeof(AppController).Assembly.GetTypes())
			{
				foreach (UISceneNameAttribute attribute in type.GetCustomAttributes(typeof(UISceneNameAttribute), false))
					EngineHost.RegisterScene(attribute.Name, type);
			}
			EngineHost.LoadScene(scene);

			BlockingCollection<string> lines = new BlockingCollection<string>();
			// Reading on its own thread keeps frames running while ReadLine blocks; CompleteAdding
			// at end of input lets the loop stop once the queue is drained.
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();

			// Typed input runs at real time; piped input runs frames as fast as they compute.
			bool paced = !Console.IsInputRedirected;
			Stopwatch clock = Stopwatch.StartNew();
			int frame = 0;
			int busyUntil = kFramesAfterCommand;
			while (!EngineHost.QuitRequested)
			{
				string line;
				// After "click" at frame 15, busyUntil becomes 30, so queued lines wait; a command
				// returning 0 lets the next line be taken on the next pass. One frame always runs
				// after each command.
				if (frame >= busyUntil && lines.TryTake(out line))
				{
					int frames = Run(line.Trim());
					if (frames < 0)
						break;
					busyUntil = frame + frames;
				}
				else if (frame >= busyUntil && lines.IsCompleted)
					break;
				EngineHost.RunFrame(kFrame);
				frame++;
				if (paced)
				{
					// Milliseconds the simulated time leads the clock: at frame 60, 1000 ms, so
					// with 900 ms elapsed it sleeps 100. When behind, no frames are skipped.
					int ahead = (int)(frame * kFrame * 1000 - clock.ElapsedMilliseconds);
					if (ahead > 0)
						Thread.Sleep(ahead);
				}
			}
			return 0;
		}

		/// <summary>Runs one command; answers the frames to run before the next one, or -1 to quit.</summary>
		private static int Run(string line)
		{
			// At most three parts: "type ADDRESS some text" keeps the text whole, and press, drag
			// and release get "x y" in words[2]. Addresses holding spaces cannot be given.
			string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return 0;
			try
			{
				switch (words[0])
				{
					case "show":
						Show(true);
						return 0;
					case "click":
						EngineHost.Click(Find(words[1]));
						return kFramesAfterCommand;
					case "press":
					case "drag":
					case "release":
						string[] xy = words[2].Split(' ');
						Vector2 position = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
						if (words[0] == "press")
							EngineHost.Press(Find(words[1]), position);
						else if (words[0] == "drag")
							EngineHost.Drag(Find(words[1]), position);
						else
							EngineHost.Release(Find(words[1]), position);
						return kFramesAfterCommand;
					case "type":
						EngineHost.Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
						return kFramesAfterCommand;
					case "key":
						// Always Escape, whatever follows "key"; it is held down for exactly one
						// frame.
						EngineHost.SetKey(KeyCode.Escape, true);
						EngineHost.RunFrame(kFrame);
						EngineHost.SetKey(KeyCode.Escape, false);
						return kFramesAfterCommand;
					case "wait":
						// Seconds become frames, rounded up.
						return (int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / kFrame);
					case "quit":
						return -1;
				}
				Console.WriteLine("> unknown command: " + words[0]);
			}
			catch (Exception exception) when (exception is IndexOutOfRangeException || exception is FormatException || exception is KeyNotFoundException)
			{
				Console.WriteLine("> cannot run '" + line + "': " + exception.Message);
			}
			return 0;
		}

		private static GameObject Find(string address)
		{
			GameObject target;
			Show(false);
			// The map is rebuilt silently first, so addresses match the current hierarchy; an
			// entry whose object compares equal to null is also refused.
			if (!Addresses.TryGetValue(address, out target) || target == null)
				throw new KeyNotFoundException("no object at " + address + " (run show)");
			return target;
		}

		/// <summary>Lists the active texts, images' sprites and the objects that take input, each with its address.</summary>
		private static void Show(bool print)
		{
			Addresses.Clear();
			if (print)
				Console.WriteLine("> scene " + EngineHost.LoadedScene);
			foreach (GameObject root in EngineHost.RootObjects)
				Show(root.transform, root.name, print);
		}

		private static void Show(Transform transform, string address, bool print)
		{
			GameObject go = transform.gameObject;
			// Inactive objects and their whole subtrees get no address.
			if (!go.activeInHierarchy)
				return;
			// Root names are not made unique, so of two roots sharing a name the later one keeps
			// the address.
			Addresses[address] = go;
			if (!print)
			{
			}
			else if (go.GetComponent<Text>() != null && !string.IsNullOrEmpty(go.GetComponent<Text>().text))
				Console.WriteLine("> " + address + "  text \"" + go.GetComponent<Text>().text + "\"");
			if (print && go.GetComponent<Image>() != null && go.GetComponent<Image>().sprite != null)
				Console.WriteLine("> " + address + "  image " + go.GetComponent<Image>().sprite.name);
			if (print && EngineHost.TakesInput(go))
				Console.WriteLine("> " + address + "  input");
			HashSet<string> used = new HashSet<string>();
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				string name = address + "/" + child.gameObject.name;
				// Same-named siblings become "Button", "Button~2", "Button~3" in child order, so
				// reordering siblings shifts their addresses.
				for (int n = 2; !used.Add(name); n++)
					name = address + "/" + child.gameObject.name + "~" + n;
				Show(child, name, print);
			}
		}
	}
}
