/*
 * Drives a detect-and-alarm encounter: two peds in pedlist walk back and forth between fixed
 * points, CheckiIfInLos watches four peds for a clear line of sight to the player, and the first
 * sighting turns every ped in pedlist against the player, sounds an alarm and sets wanted level 5.
 * The patrol and detection methods are step machines over shared fields (cop1MoveAround,
 * cop2MoveAround, their timers and LosSwitch), and each call advances at most one step. Detection
 * stops both patrols by setting their state to -1, which no case handles. Beside these sit helpers
 * that unload map IPLs, wait for a particle asset, unfreeze a nearby door prop, revive the dead
 * player at a given point and dress a ped from stored slot values.
 */
using System;
using System.Linq;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Name
{
    public partial class MAIN : Script
    {
		/// <summary>
		/// Removes each listed IPL group so those map sections stop being streamed, then takes the
		/// minimap out of its prologue mode.
		/// </summary>
		public static void RemoveNorthYankton()
		{
			Function.Call(Hash.REMOVE_IPL, "prologue01");
			Function.Call(Hash.REMOVE_IPL, "prologue01c");
			Function.Call(Hash.REMOVE_IPL, "prologue01d");
			Function.Call(Hash.REMOVE_IPL, "prologue01e");
			Function.Call(Hash.REMOVE_IPL, "prologue01e");
			Function.Call(Hash.REMOVE_IPL, "prologue01f");
			Function.Call(Hash.REMOVE_IPL, "prologue01g");
			Function.Call(Hash.REMOVE_IPL, "prologue01h");
			Function.Call(Hash.REMOVE_IPL, "prologue01i");
			Function.Call(Hash.REMOVE_IPL, "prologue01j");
			Function.Call(Hash.REMOVE_IPL, "prologue01k");
			Function.Call(Hash.REMOVE_IPL, "prologue01z");
			Function.Call(Hash.REMOVE_IPL, "prologue02");
			Function.Call(Hash.REMOVE_IPL, "prologue03");
			Function.Call(Hash.REMOVE_IPL, "prologue03b");
			Function.Call(Hash.REMOVE_IPL, "prologue03_grv_dug");
			Function.Call(Hash.REMOVE_IPL, "prologue_grv_torch");
			Function.Call(Hash.REMOVE_IPL, "prologue04");
			Function.Call(Hash.REMOVE_IPL, "prologue04b");
			Function.Call(Hash.REMOVE_IPL, "prologue04_cover");
			Function.Call(Hash.REMOVE_IPL, "des_protree_end");
			Function.Call(Hash.REMOVE_IPL, "des_protree_start");	
			Function.Call(Hash.REMOVE_IPL, "prologue05");
			Function.Call(Hash.REMOVE_IPL, "prologue05b");
			Function.Call(Hash.REMOVE_IPL, "prologue06");
			Function.Call(Hash.REMOVE_IPL, "prologue06b");            
			Function.Call(Hash.REMOVE_IPL, "prologue06_int");
			Function.Call(Hash.REMOVE_IPL, "prologue06_pannel");			
			Function.Call(Hash.REMOVE_IPL, "plg_occl_00");
			Function.Call(Hash.REMOVE_IPL, "prologue_occl");
			Function.Call(Hash.REMOVE_IPL, "prologuerd");
			Function.Call(Hash.REMOVE_IPL, "prologuerdb");			
			Function.Call(Hash.SET_MINIMAP_IN_PROLOGUE, false);
		}

		/// <summary>
		/// Blocks this script, yielding one frame per pass, until the named particle asset reports
		/// loaded; if it never loads, the loop never returns.
		/// </summary>
		public void requestparticle(string particledict)
		{
			while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, particledict))
			{
				Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, particledict);
				Script.Wait(0);
			}
			Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, particledict);
			if (Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, particledict))
			{
				Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, particledict);
				// USE_PARTICLE_FX_ASSET selects this asset for the next particle effect started,
				// so callers should start their effect right after this returns.
				Function.Call(Hash.USE_PARTICLE_FX_ASSET, particledict);
				Function.Call(Hash.USE_PARTICLE_FX_ASSET, particledict);
			}
		}
		
		public void UnfreezeTheInteriorDoor()
		{
			Vector3 updatedFroozeDoorPos = new Vector3(241.3621f, 361.0471f, 105.8883f);
			Model propbasemodel = new Model("v_ilev_epsstoredoor");

			// The world prop search only runs while the player stands within 2.5 units of the door
			// point, so most calls do nothing.
			if (Game.Player.Character.Position.DistanceTo(updatedFroozeDoorPos) < 2.5f)
			{
				var Nearby = World.GetNearbyProps(updatedFroozeDoorPos, 2f, new Model[] { propbasemodel });
				if (Nearby.Length > 0)
				{
					for (int i = 0; i < Nearby.Length; i++)
					{
						if (Nearby[i].Model == propbasemodel)
						{
							
							// Every matching prop is unfrozen; epsilonDoor ends up holding the
							// last match and keeps its earlier value when none is found.
							epsilonDoor = Nearby[i];
							epsilonDoor.IsPositionFrozen = false;
						
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Does nothing while the player is alive, so it can be called repeatedly; once the player
		/// is dead it blocks this script for about 6 seconds of Wait calls.
		/// </summary>
		public void RespawnControllerOutsideCompound(GTA.Math.Vector3 spawn_or_points)
		{
			if (Game.Player.Character.IsDead)
			{
                // Everyone ignores the player until the final Wait ends, so nobody attacks during
                // the fade and revive.
                Function.Call(Hash.SET_EVERYONE_IGNORE_PLAYER, Game.Player, true);
                GTA.UI.Screen.FadeOut(500);
				Wait(2500);
				// The game's respawn_controller script is stopped before and after the revive, and
				// its death and arrest fades and restart are disabled, so the game's own respawn
				// does not run over this one.
				Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "respawn_controller");
				Game.Player.Character.Resurrect();
				Function.Call(Hash.SET_FADE_OUT_AFTER_DEATH, false);
				Function.Call(Hash.SET_FADE_OUT_AFTER_ARREST, false);
				Function.Call(Hash.IGNORE_NEXT_RESTART, true);
				Function.Call(Hash.PAUSE_DEATH_ARREST_RESTART, true);
				Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "respawn_controller");
				Function.Call(Hash.NETWORK_REQUEST_CONTROL_OF_ENTITY, Game.Player.Character);
                // Revives at spawn_or_points, facing the heading of the gameplay camera's
                // direction.
                Function.Call(Hash.NETWORK_RESURRECT_LOCAL_PLAYER, spawn_or_points.X, spawn_or_points.Y, spawn_or_points.Z, GameplayCamera.Direction.ToHeading(), false, false);
                Function.Call(Hash.FORCE_GAME_STATE_PLAYING);
                Wait(2500);
				GTA.UI.Screen.FadeIn(500);
				// Clears any screen effects and turns the HUD back on after the fade-in.
				Function.Call(Hash.ANIMPOSTFX_STOP_ALL);
				Function.Call(Hash.DISPLAY_HUD, true);
                Wait(1000);
                Function.Call(Hash.SET_EVERYONE_IGNORE_PLAYER, Game.Player, false);
            }
		}

        /// <summary>
        /// Walks pedlist[0] between two points with a 5 s pause at each: 0 issues the walk, 1 waits
        /// for arrival within 1.5 units, 2 waits out the pause and issues the walk back, 3 waits
        /// for arrival, 4 waits again and loops to 0.
        /// </summary>
        public void Cop1MovingAround()
        {
            switch (cop1MoveAround)
            {
                case 0:
                    // The walk task is issued once and the state moves on at once, so the task is
                    // not reissued on later calls.
                    pedlist[0].Task.GoStraightTo(new Vector3(424.1707f, -985.4412f, 30.71151f), -1, 359.8643f, 0f);
                    cop1MoveAround = 1;
                    break;
                case 1:
                    if (pedlist[0].Position.DistanceTo(new Vector3(424.1707f, -985.4412f, 30.71151f)) < 1.5f)
                    {
                        // Example: arrival seen at GameTime 10000 gives a timer of 15000, and
                        // state 2 fires on the first call after GameTime passes 15000.
                        cop1MoveAroundTimer = Game.GameTime + 5000;
                        cop1MoveAround = 2;
                    }
                    break;
                case 2:
                    if (Game.GameTime > cop1MoveAroundTimer)
                    {
                        cop1MoveAroundTimer = 0;
                        pedlist[0].Task.GoStraightTo(new Vector3(424.0336f, -972.8325f, 30.71647f), -1, 180.7812f, 0f);
                        cop1MoveAround = 3;
                    }
                    break;
                case 3:
                    if (pedlist[0].Position.DistanceTo(new Vector3(424.0336f, -972.8325f, 30.71647f)) < 1.5f)
                    {
                        cop1MoveAroundTimer = Game.GameTime + 5000;
                        cop1MoveAround = 4;
                    }
                    break;
                case 4:
                    if (Game.GameTime > cop1MoveAroundTimer)
                    {
                        // Returning to 0 starts the loop again with a fresh walk to the first
                        // point; any other value, such as -1, leaves every case unmatched and
                        // freezes the patrol.
                        cop1MoveAroundTimer = 0;
                        cop1MoveAround = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// The same five-state cycle as Cop1MovingAround, for pedlist[2] with its own two points
        /// and timer.
        /// </summary>
        public void Cop2MovingAround()
        {
            switch (cop2MoveAround)
            {
                case 0:
                    pedlist[2].Task.GoStraightTo(new Vector3(444.7504f, -982.8784f, 30.6896f), -1, 84.53039f, 0f);
                    cop2MoveAround = 1;
                    break;
                case 1:
                    if (pedlist[2].Position.DistanceTo(new Vector3(444.7504f, -982.8784f, 30.6896f)) < 1.5f)
                    {
                        cop2MoveAroundTimer = Game.GameTime + 5000;
                        cop2MoveAround = 2;
                    }
                    break;
                case 2:
                    if (Game.GameTime > cop2MoveAroundTimer)
                    {
                        cop2MoveAroundTimer = 0;
                        pedlist[2].Task.GoStraightTo(new Vector3(449.8889f, -983.4169f, 30.6896f), -1, 87.13751f, 0f);
                        cop2MoveAround = 3;
                    }
                    break;
                case 3:
                    if (pedlist[2].Position.DistanceTo(new Vector3(449.8889f, -983.4169f, 30.6896f)) < 1.5f)
                    {
                        cop2MoveAroundTimer = Game.GameTime + 5000;
                        cop2MoveAround = 4;
                    }
                    break;
                case 4:
                    if (Game.GameTime > cop2MoveAroundTimer)
                    {
                        cop2MoveAroundTimer = 0;
                        cop2MoveAround = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Escalates in three steps, one per call: 0 looks for a sighting, 1 sends every ped to
        /// fight, 2 starts the alarm and ends the machine at -1.
        /// </summary>
        void CheckiIfInLos()
        {
            switch (LosSwitch)
            {
                case 0:
                    // All four checks run on every call in state 0, so pedlist must hold at least
                    // four peds.
                    bool bool0 = Function.Call<bool>(Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY, pedlist[0], Game.Player.Character);
                    bool bool1 = Function.Call<bool>(Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY, pedlist[1], Game.Player.Character);
                    bool bool2 = Function.Call<bool>(Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY, pedlist[2], Game.Player.Character);
                    bool bool3 = Function.Call<bool>(Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY, pedlist[3], Game.Player.Character);

                    // Only the first ped in order 0 to 3 with a clear view has its cone hidden; a
                    // handle of 0 means the ped has no blip, so the native is skipped.
                    if (bool0 == true)
                    {
                        Blip ped1blp = Function.Call<Blip>(Hash.GET_BLIP_FROM_ENTITY, pedlist[0]);
                        if (ped1blp.Handle != 0) {
                            Function.Call(Hash.SET_BLIP_SHOW_CONE, ped1blp.Handle, false);
                        }
                        LosSwitch = 1;
                    }
                    else if (bool1 == true)
                    {
                        Blip ped2blp = Function.Call<Blip>(Hash.GET_BLIP_FROM_ENTITY, pedlist[1]);
                        if (ped2blp.Handle != 0) {
                            Function.Call(Hash.SET_BLIP_SHOW_CONE, ped2blp.Handle, false);
                        }
                        LosSwitch = 1;
                    }
                    else if (bool2 == true)
                    {
                        Blip ped3blp = Function.Call<Blip>(Hash.GET_BLIP_FROM_ENTITY, pedlist[2]);
                        if (ped3blp.Handle != 0) {
                            Function.Call(Hash.SET_BLIP_SHOW_CONE, ped3blp.Handle, false);
                        }
                        LosSwitch = 1;
                    }
                    else if (bool3 == true)
                    {
                        Blip ped4blp = Function.Call<Blip>(Hash.GET_BLIP_FROM_ENTITY, pedlist[3]);
                        if (ped4blp.Handle != 0) {
                            Function.Call(Hash.SET_BLIP_SHOW_CONE, ped4blp.Handle, false);
                        }
                        LosSwitch = 1;
                    }
                    break;
                case 1:
                    Function.Call(Hash.TRIGGER_MUSIC_EVENT, "HEI4_GUNFIGHT");
                    // Iterates a snapshot copy of pedlist, and every ped in it is sent to fight,
                    // not only the four checked for sight.
                    foreach (Ped ped in pedlist.ToList())
                    {
                        // Clearing BlockPermanentEvents lets each ped react to world events again
                        // instead of ignoring them.
                        ped.BlockPermanentEvents = false;
                        Blip blp = Function.Call<Blip>(Hash.GET_BLIP_FROM_ENTITY, ped);
                        if (blp.Handle != 0) {
                            Function.Call(Hash.SET_BLIP_SHOW_CONE, ped.AttachedBlip.Handle, false, 11);
                        }
                        ped.Task.FightAgainst(Game.Player.Character);
                    }
                    LosSwitch = 2;
                    break;
                case 2:
                    // The audio bank is released and requested again and the sound id is replaced
                    // before the klaxon plays; the Wait(500) pauses this script's other work
                    // meanwhile.
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05");
                    Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05", false, -1);
					Function.Call(Hash.STOP_SOUND, alarmsoundint1);
					Function.Call(Hash.RELEASE_SOUND_ID, alarmsoundint1);
					alarmsoundint1 = Function.Call<int>(Hash.GET_SOUND_ID);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05");
                    Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05", false, -1);
                    Wait(500);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05");
                    Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05", false, -1);
					Function.Call(Hash.RELEASE_SOUND_ID, alarmsoundint1);
					alarmsoundint1 = Function.Call<int>(Hash.GET_SOUND_ID);
					Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05");
					Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "ALARM_KLAXON_05", false, -1);
					// The klaxon is played from the player character, so it is heard wherever the
					// player goes.
					Function.Call(Hash.PLAY_SOUND_FROM_ENTITY, alarmsoundint1, "Klaxon_05", Game.Player.Character, "ALARMS_SOUNDSET", true, 0);
					// The -1 states stop both patrols, the flag records that the alarm has gone
					// off, and LosSwitch -1 makes later calls do nothing.
					cop1MoveAround = -1;
					cop2MoveAround = -1;
					AlarmTriggerMissionRow = true;
					Game.Player.WantedLevel = 5;
					LosSwitch = -1;		
                    break;
            }
        }

		/// <summary>
		/// Applies one stored outfit: component slots 0 to 11 through SET_PED_COMPONENT_VARIATION,
		/// then prop anchors 0 to 2 through SET_PED_PROP_INDEX, with each slot taking its paired
		/// class fields and 1 as the last argument.
		/// </summary>
		private void setOutfit(Ped ped)
		{
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 0, D0, T0, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 1, D1, T1, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 2, D2, T2, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 3, D3, T3, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 4, D4, T4, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 5, D5, T5, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 6, D6, T6, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 7, D7, T7, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 8, D8, T8, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 9, D9, T9, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 10, D10, T10, 1);
			Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 11, D11, T11, 1);
			// Props use their own index space, so prop anchor 0 is not the same as component slot
			// 0.
			Function.Call(Hash.SET_PED_PROP_INDEX, ped, 0, D12, T12, 1);
			Function.Call(Hash.SET_PED_PROP_INDEX, ped, 1, D13, T13, 1);
			Function.Call(Hash.SET_PED_PROP_INDEX, ped, 2, D14, T14, 1);
        }

        /// <summary>
        /// Same slot layout as setOutfit, but reads its values from the second set of stored
        /// fields.
        /// </summary>
        private void setOutfit2(Ped ped)
        {
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 0, DD0, DT0, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 1, DD1, DT1, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 2, DD2, DT2, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 3, DD3, DT3, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 4, DD4, DT4, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 5, DD5, DT5, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 6, DD6, DT6, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 7, DD7, DT7, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 8, DD8, DT8, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 9, DD9, DT9, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 10, DD10, DT10, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 11, DD11, DT11, 1);
            Function.Call(Hash.SET_PED_PROP_INDEX, ped, 0, DD12, DT12, 1);
            Function.Call(Hash.SET_PED_PROP_INDEX, ped, 1, DD13, DT13, 1);
            Function.Call(Hash.SET_PED_PROP_INDEX, ped, 2, DD14, DT14, 1);
        }
    }
}
