// Stand-in of the script host's GTA, GTA.UI and script types (ScriptHookVDotNet API v3) and of the
// game's world: a frame clock, the player, the entities, blips and cameras, and the per-frame texts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA.Math;

namespace GTA
{
	public abstract class Script
	{
		public event EventHandler Tick;
		public event KeyEventHandler KeyDown;
		public event EventHandler Aborted;

		/// <summary>Runs on the calling script's thread: the clock moves on by ms, one frame at least.</summary>
		public static void Wait(int ms)
		{
			// Unlike the script host, this stub's Wait does not suspend the script. It moves the
			// clock on by at least 16 ms and returns at once, and it clears every pressed control
			// and fired event for the rest of the frame.
			Game.Advance(System.Math.Max(ms, Game.FrameTime));
		}

		public static void Yield()
		{
			Wait(0);
		}

		internal void RaiseTick()
		{
			Tick?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseKeyDown(Keys key)
		{
			KeyDown?.Invoke(this, new KeyEventArgs(key));
		}

		internal void RaiseAborted()
		{
			Aborted?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>A real INI reader: a missing file, section or key, or a value that does not parse, gives the default.</summary>
	public sealed class ScriptSettings
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public static ScriptSettings Load(string filename)
		{
			var settings = new ScriptSettings();
			if (!File.Exists(filename))
			{
				return settings;
			}
			string section = "";
			foreach (string raw in File.ReadAllLines(filename))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					section = line.Substring(1, line.Length - 2).Trim();
				}
				else if (line.Length > 0 && !line.StartsWith(";") && !line.StartsWith("#") && line.Contains("="))
				{
					int equals = line.IndexOf('=');
					settings.values[section + "]" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
			}
			return settings;
		}

		public T GetValue<T>(string section, string name, T defaultvalue)
		{
			string value;
			if (!values.TryGetValue(section + "]" + name, out value))
			{
				return defaultvalue;
			}
			try
			{
				return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is InvalidCastException)
			{
				return defaultvalue;
			}
		}
	}

	public static class Game
	{
		internal const int FrameTime = 16;
		internal static Random Random;
		internal static HashSet<Control> JustPressed = new HashSet<Control>();
		internal static HashSet<Control> Pressed = new HashSet<Control>();
		internal static HashSet<int> FiredEvents = new HashSet<int>();
		internal static List<string> FrameTexts = new List<string>();

		public static Player Player { get; private set; }

		public static int GameTime { get; private set; }

		internal static void Reset(int seed)
		{
			Random = new Random(seed);
			GameTime = 0;
			Advance(0);
			FrameTexts.Clear();
			Player = new Player(new Ped(PedHash.Franklin, new Vector3(), 0f));
		}

		/// <summary>Time passes: whatever was pressed or fired is over.</summary>
		internal static void Advance(int ms)
		{
			GameTime += ms;
			JustPressed.Clear();
			Pressed.Clear();
			FiredEvents.Clear();
		}

		internal static void ShowText(string kind, string text)
		{
			FrameTexts.Add(kind + ": " + text);
		}

		public static bool IsControlJustPressed(Control control)
		{
			return JustPressed.Contains(control);
		}

		public static bool IsControlPressed(Control control)
		{
			return Pressed.Contains(control);
		}

		/// <summary>The one-at-a-time hash of the lower-case text.</summary>
		public static int GenerateHash(string input)
		{
			uint hash = 0;
			foreach (char c in (input ?? "").ToLowerInvariant())
			{
				hash += c;
				hash += hash << 10;
				hash ^= hash >> 6;
			}
			hash += hash << 3;
			hash ^= hash >> 11;
			hash += hash << 15;
			return unchecked((int)hash);
		}
	}

	public static class GameplayCamera
	{
		public static float RelativeHeading { get; set; }

		public static float RelativePitch { get; set; }

		/// <summary>
		/// Always faces +Y in this stub, whereas the game gives the camera's actual direction.
		/// </summary>
		public static Vector3 Direction => new Vector3(0f, 1f, 0f);
	}

	public static class World
	{
		internal static List<Entity> Entities = new List<Entity>();
		internal static List<Blip> Blips = new List<Blip>();
		internal static List<Vector3> FrameMarkers = new List<Vector3>();
		static int lastHandle;
		static Camera renderingCamera;
		static Camera gameplayCamera;

		internal static void Reset()
		{
			Entities.Clear();
			Blips.Clear();
			FrameMarkers.Clear();
			renderingCamera = null;
			gameplayCamera = new Camera(new Vector3(), new Vector3());
		}

		internal static int NextHandle()
		{
			return ++lastHandle;
		}

		/// <summary>Never null: with no script camera set it stands for the gameplay camera.</summary>
		public static Camera RenderingCamera
		{
			get { return renderingCamera ?? gameplayCamera; }
			set { renderingCamera = value; }
		}

		public static Ped CreatePed(Model model, Vector3 position, float heading)
		{
			return new Ped(model, position, heading);
		}

		public static Prop CreateProp(Model model, Vector3 position, bool dynamic, bool placeOnGround)
		{
			// The dynamic and placeOnGround flags are ignored and the heading is 0, while the game
			// can drop the prop onto the ground.
			return new Prop(model, position, 0f);
		}

		public static Prop CreatePropNoOffset(Model model, Vector3 position, bool dynamic)
		{
			return new Prop(model, position, 0f);
		}

		public static Vehicle CreateVehicle(Model model, Vector3 position, float heading)
		{
			return new Vehicle(model, position, heading);
		}

		public static Camera CreateCamera(Vector3 position, Vector3 rotation, float fov)
		{
			return new Camera(position, rotation);
		}

		public static Blip CreateBlip(Vector3 position)
		{
			return new Blip();
		}

		public static RelationshipGroup AddRelationshipGroup(string name)
		{
			return name;
		}

		public static Prop[] GetNearbyProps(Vector3 position, float radius, params Model[] models)
		{
			return Entities.OfType<Prop>().Where(prop => models.Contains(prop.Model) && prop.Position.DistanceTo(position) <= radius).ToArray();
		}

		public static void DrawMarker(MarkerType type, Vector3 pos, Vector3 dir, Vector3 rot, Vector3 scale, Color color, bool bobUpAndDown = false, bool faceCamera = false, bool rotateY = false, string textueDict = null, string textureName = null, bool drawOnEntity = false)
		{
			FrameMarkers.Add(pos);
		}
	}

	public static class Audio
	{
		public static void SetAudioFlag(AudioFlags flag, bool toggle)
		{
		}
	}

	/// <summary>Only a field type in the mod: nothing draws through it.</summary>
	public sealed class Scaleform
	{
	}
}

namespace GTA.UI
{
	public static class Screen
	{
		/// <summary>
		/// Does nothing in this stub; the game fades the screen over the given time.
		/// </summary>
		public static void FadeOut(int time)
		{
		}

		public static void FadeIn(int time)
		{
		}

		public static void ShowSubtitle(string message, int duration)
		{
			// The duration is ignored: the subtitle is recorded for the current frame only.
			Game.ShowText("subtitle", message);
		}
	}
}
