// Stand-in of the script host's program: loads the mod's DLL, creates its scripts, runs 16 ms frames and
// takes the player's actions from standard input, one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using Control = GTA.Control;

namespace ScriptHookVDotNet
{
	public sealed class Host
	{
		readonly TextWriter output;
		readonly List<Script> scripts = new List<Script>();
		readonly HashSet<Script> stopped = new HashSet<Script>();
		readonly HashSet<Control> presses = new HashSet<Control>();
		readonly HashSet<int> events = new HashSet<int>();
		HashSet<string> lastTexts = new HashSet<string>();
		int lastMoney;

		/// <summary>A new game: the world is laid anew, the player stands at the origin.</summary>
		public Host(TextWriter output, int seed = 1)
		{
			this.output = output;
			World.Reset();
			Function.Reset();
			Game.Reset(seed);
		}

		public IEnumerable<Entity> Entities => World.Entities;

		public IEnumerable<Blip> Blips => World.Blips;

		/// <summary>Every native call so far, in order.</summary>
		public IReadOnlyList<KeyValuePair<Hash, InputArgument[]>> Calls => Function.Calls;

		/// <summary>The help texts, subtitles and display texts of the last frame.</summary>
		public IReadOnlyList<string> Texts { get; private set; } = new string[0];

		/// <summary>Where the markers of the last frame stood.</summary>
		public IReadOnlyList<Vector3> Markers { get; private set; } = new Vector3[0];

		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: ScriptHookVDotNet.exe MOD.dll < commands");
				return 2;
			}
			var host = new Host(Console.Out);
			host.Load(Assembly.LoadFrom(args[0]));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				host.Run(line);
			}
			host.Abort();
			host.Run("status");
			return 0;
		}

		/// <summary>Creates every non-abstract script class of the mod, public or not.</summary>
		public void Load(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Script)) && !t.IsAbstract))
			{
				try
				{
					scripts.Add((Script)Activator.CreateInstance(type, true));
				}
				catch (TargetInvocationException exception)
				{
					output.WriteLine("error: " + type.FullName + ": " + exception.InnerException);
				}
			}
			lastMoney = Game.Player.Money;
		}

		public void Run(string line)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				return;
			}
			try
			{
				switch (words[0])
				{
					case "tick":
						int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
						for (int i = 0; i < frames; i++)
						{
							Frame();
						}
						break;
					case "goto":
						Game.Player.Character.Position = ParseVector(words, 1);
						break;
					case "prop":
						var prop = World.CreatePropNoOffset(new Model(words[1]), ParseVector(words, 2), false);
						prop.Heading = words.Length > 5 ? ParseFloat(words[5]) : 0f;
						break;
					case "press":
						presses.Add((Control)Enum.Parse(typeof(Control), words[1], true));
						break;
					case "key":
						var key = (Keys)Enum.Parse(typeof(Keys), words[1], true);
						Each(script => script.RaiseKeyDown(key));
						break;
					case "event":
						events.Add(Game.GenerateHash(words[1]));
						break;
					case "kill":
						Ped player = Game.Player.Character;
						foreach (Ped ped in World.Entities.OfType<Ped>().Where(p => p != player && p.IsAlive).OrderBy(p => p.Position.DistanceTo(player.Position)).Take(int.Parse(words[1])).ToList())
						{
							ped.Health = 0;
						}
						break;
					case "die":
						Game.Player.Character.Health = 0;
						break;
					case "status":
						Status();
						break;
					default:
						output.WriteLine("unknown command: " + line);
						break;
				}
			}
			catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is IndexOutOfRangeException || exception is OverflowException)
			{
				output.WriteLine("bad command: " + line);
			}
		}

		/// <summary>One frame: every running script ticks, then what it showed is printed.</summary>
		public void Frame()
		{
			Game.Advance(0);
			Game.JustPressed.UnionWith(presses);
			Game.Pressed.UnionWith(presses);
			Game.FiredEvents.UnionWith(events);
			presses.Clear();
			events.Clear();
			Game.FrameTexts.Clear();
			World.FrameMarkers.Clear();
			Vector3 before = Game.Player.Character.Position;

			Each(script => script.RaiseTick());

			foreach (string text in Game.FrameTexts.Where(t => !lastTexts.Contains(t)).Distinct())
			{
				output.WriteLine(text);
			}
			lastTexts = new HashSet<string>(Game.FrameTexts);
			Texts = Game.FrameTexts.ToArray();
			Markers = World.FrameMarkers.ToArray();
			if (Game.Player.Money != lastMoney)
			{
				lastMoney = Game.Player.Money;
				output.WriteLine("money: " + lastMoney);
			}
			if (Game.Player.Character.Position.DistanceTo(before) > 0f)
			{
				output.WriteLine("player moved to " + Game.Player.Character.Position);
			}
			Game.Advance(Game.FrameTime);
		}

		/// <summary>The scripts are unloaded.</summary>
		public void Abort()
		{
			Each(script => script.RaiseAborted());
		}

		/// <summary>A script that throws is stopped, as the real host does.</summary>
		void Each(Action<Script> action)
		{
			foreach (Script script in scripts.Where(s => !stopped.Contains(s)).ToList())
			{
				try
				{
					action(script);
				}
				catch (Exception exception)
				{
					stopped.Add(script);
					output.WriteLine("error: " + script.GetType().FullName + " stopped: " + exception);
				}
			}
		}

		void Status()
		{
			Ped player = Game.Player.Character;
			output.WriteLine("time: " + Game.GameTime);
			output.WriteLine("player: " + player.Position + " health " + player.Health + " money " + Game.Player.Money + " wanted " + Game.Player.WantedLevel);
			output.WriteLine("peds: " + World.Entities.OfType<Ped>().Count(p => p != player && p.IsAlive) + " props: " + World.Entities.OfType<Prop>().Count() + " vehicles: " + World.Entities.OfType<Vehicle>().Count() + " blips: " + World.Blips.Count);
			output.WriteLine("named blips: " + string.Join(", ", World.Blips.Where(b => b.Name != null).Select(b => b.Name)));
			output.WriteLine("props near: " + string.Join(", ", World.Entities.OfType<Prop>().Where(p => p.Position.DistanceTo(player.Position) <= 2f).Select(p => p.Model.ToString())));
		}

		static Vector3 ParseVector(string[] words, int first)
		{
			return new Vector3(ParseFloat(words[first]), ParseFloat(words[first + 1]), ParseFloat(words[first + 2]));
		}

		static float ParseFloat(string word)
		{
			return float.Parse(word, CultureInfo.InvariantCulture);
		}
	}
}
