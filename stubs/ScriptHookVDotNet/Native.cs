// Stand-in of the script host's GTA.Native part (ScriptHookVDotNet API v3) and of the game's natives:
// every call is recorded and answers the default of its result type, except the few natives whose
// behaviour this mod's callers need (see shared design notes, "The stand-in").
using System;
using System.Collections.Generic;
using GTA.Math;

namespace GTA.Native
{
	public class InputArgument
	{
		internal readonly object Value;

		InputArgument(object value)
		{
			Value = value;
		}

		public static implicit operator InputArgument(int value) => new InputArgument(value);
		public static implicit operator InputArgument(uint value) => new InputArgument(value);
		public static implicit operator InputArgument(byte value) => new InputArgument((int)value);
		public static implicit operator InputArgument(ulong value) => new InputArgument(value);
		public static implicit operator InputArgument(float value) => new InputArgument(value);
		public static implicit operator InputArgument(double value) => new InputArgument((float)value);
		public static implicit operator InputArgument(bool value) => new InputArgument(value);
		public static implicit operator InputArgument(string value) => new InputArgument(value);
		public static implicit operator InputArgument(Hash value) => new InputArgument(value);
		public static implicit operator InputArgument(Relationship value) => new InputArgument(value);
		public static implicit operator InputArgument(Entity value) => new InputArgument(value);
		public static implicit operator InputArgument(Blip value) => new InputArgument(value);
		public static implicit operator InputArgument(Camera value) => new InputArgument(value);
		public static implicit operator InputArgument(Player value) => new InputArgument(value);
		public static unsafe implicit operator InputArgument(int* value) => new InputArgument(new IntPtr(value));

		internal int ToInt()
		{
			switch (Value)
			{
				case int i: return i;
				case uint u: return unchecked((int)u);
				case ulong ul: return unchecked((int)ul);
				case Hash h: return unchecked((int)(ulong)h);
				case float f: return (int)f;
				case bool b: return b ? 1 : 0;
				case Entity e: return e.Handle;
				case Blip b: return b.Handle;
				default: return 0;
			}
		}

		internal float ToFloat()
		{
			return Value is float f ? f : ToInt();
		}

		public override string ToString()
		{
			return Value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(Value);
		}
	}

	public static class Function
	{
		/// <summary>Every native call made, in order, with its arguments.</summary>
		internal static List<KeyValuePair<Hash, InputArgument[]>> Calls = new List<KeyValuePair<Hash, InputArgument[]>>();

		static readonly Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
		static int lastScene;
		static int lastScaleform;
		static string textKind;
		static List<string> textParts = new List<string>();

		internal static void Reset()
		{
			Calls.Clear();
			scenes.Clear();
			lastScene = 0;
			lastScaleform = 0;
			textKind = null;
			textParts.Clear();
		}

		public static void Call(Hash hash, params InputArgument[] arguments)
		{
			Invoke(hash, arguments);
		}

		public static T Call<T>(Hash hash, params InputArgument[] arguments)
		{
			object result = Invoke(hash, arguments);
			if (typeof(T) == typeof(Hash) && result is int hashvalue)
			{
				return (T)(object)(Hash)unchecked((uint)hashvalue);
			}
			return result is T value ? value : default(T);
		}

		class Scene
		{
			public float BasePhase;
			public int Start = Game.GameTime;
			public float Rate = 1f;

			/// <summary>Runs from 0 to 1 over 2000 ms of game time at rate 1.</summary>
			public float Phase => System.Math.Min(1f, BasePhase + (Game.GameTime - Start) * Rate / 2000f);

			public void Rebase(float phase, float rate)
			{
				BasePhase = phase;
				Rate = rate;
				Start = Game.GameTime;
			}
		}

		static Scene SceneOf(InputArgument argument)
		{
			Scene scene;
			return argument.Value is int id && scenes.TryGetValue(id, out scene) ? scene : null;
		}

		static object Invoke(Hash hash, InputArgument[] a)
		{
			Calls.Add(new KeyValuePair<Hash, InputArgument[]>(hash, a));
			Scene scene;
			switch (hash)
			{
				// Every asset, script and audio bank counts as loaded on the first check in this
				// stub. The game answers false until streaming has finished, so request-and-wait
				// loops here end at once.
				case Hash.HAS_ANIM_DICT_LOADED:
				case Hash.HAS_NAMED_PTFX_ASSET_LOADED:
				case Hash.HAS_STREAMED_TEXTURE_DICT_LOADED:
				case Hash.HAS_SCRIPT_LOADED:
				case Hash.HAS_SCALEFORM_MOVIE_LOADED:
				case Hash.REQUEST_SCRIPT_AUDIO_BANK:
					return true;
				case Hash.REQUEST_SCALEFORM_MOVIE:
				case Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN:
					return ++lastScaleform;
				case Hash.GET_RANDOM_INT_IN_RANGE:
					return Game.Random.Next(a[0].ToInt(), a[1].ToInt());
				case Hash.GET_HASH_KEY:
					return Game.GenerateHash(a[0].ToString());
				case Hash.CREATE_SYNCHRONIZED_SCENE:
				case Hash.NETWORK_CREATE_SYNCHRONISED_SCENE:
					scenes[++lastScene] = new Scene();
					return lastScene;
				case Hash.GET_SYNCHRONIZED_SCENE_PHASE:
					scene = SceneOf(a[0]);
					return scene == null ? 0f : scene.Phase;
				case Hash.SET_SYNCHRONIZED_SCENE_RATE:
					scene = SceneOf(a[0]);
					scene?.Rebase(scene.Phase, a[1].ToFloat());
					return null;
				case Hash.SET_SYNCHRONIZED_SCENE_PHASE:
					scene = SceneOf(a[0]);
					scene?.Rebase(a[1].ToFloat(), scene.Rate);
					return null;
				case Hash.TASK_SYNCHRONIZED_SCENE:
					if (a[0].Value is Ped tasked)
					{
						tasked.SceneId = a[1].ToInt();
					}
					return null;
				case Hash.HAS_ENTITY_ANIM_FINISHED:
					// Only the ped's synchronized scene reaching phase 1 counts here; the anim
					// dictionary and name arguments are ignored. The game checks the named
					// animation itself.
					return a[0].Value is Ped animated && scenes.TryGetValue(animated.SceneId, out scene) && scene.Phase >= 1f;
				case (Hash)0x00A9010CFE1E3533:
					return -1;
				case Hash.HAS_ANIM_EVENT_FIRED:
					// Only the player character can report an event here, and only for a hash
					// fired by the host's event command during the current frame. The game checks
					// the given ped's own animation.
					return a[0].Value == Game.Player.Character && Game.FiredEvents.Contains(a[1].ToInt());
				case Hash.ATTACH_ENTITY_TO_ENTITY:
					if (a[0].Value is Entity child && a[1].Value is Entity parent)
					{
						child.AttachTo(parent, new Vector3(a[3].ToFloat(), a[4].ToFloat(), a[5].ToFloat()));
					}
					return null;
				case Hash.GET_BLIP_FROM_ENTITY:
					return (a[0].Value as Entity)?.AttachedBlip ?? new Blip(0);
				case Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP:
				case Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT:
				case Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING:
					textKind = hash == Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP ? "help" : hash == Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT ? "text" : null;
					textParts.Clear();
					if (textKind == "text" && a[0].ToString() != "STRING")
					{
						textParts.Add(a[0].ToString());
					}
					return null;
				case Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME:
				case Hash.ADD_TEXT_COMPONENT_INTEGER:
					textParts.Add(a[0].ToString());
					return null;
				case Hash.END_TEXT_COMMAND_DISPLAY_HELP:
				case Hash.END_TEXT_COMMAND_DISPLAY_TEXT:
					if (textKind != null && textKind == (hash == Hash.END_TEXT_COMMAND_DISPLAY_HELP ? "help" : "text"))
					{
						Game.ShowText(textKind, string.Join(" ", textParts));
					}
					textKind = null;
					return null;
				default:
					return null;
			}
		}
	}
}
