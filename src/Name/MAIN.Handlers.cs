/*
 * Drives a single-player heist mission from three per-tick state machines that share this partial
 * class's fields. One is a basement enter/exit loop: EnterExitBasementInt cycles 0 → 1 → 2 → 3 →
 * 0, and it is switched on only by the mission. The second draws a take counter while takebar is
 * set. The third is the mission itself, keyed by MissionIndex: it goes from setup through two
 * enemy waves to a passed screen, then cleans up and pays out the take. onAborted tears down every
 * tracked entity, sound and audio flag, so state left mid-mission does not linger after the script
 * stops.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using GTA;
using GTA.Native;
using System.Windows.Forms;
using GTA.Math;
using System.Drawing;
using GTA.UI;
using LanviTec.Entity;

using static LanviTec.Core.Main;
using static LanviTec.Core.Respawn;
using LanviTec.Core;
using System.Runtime.ConstrainedExecution;

namespace Name
{
    public partial class MAIN : Script
    {

        /// <summary>
        /// Runs once per game tick. The three blocks are independent and run in this order:
        /// basement movement, the take bar, then the mission step. Script.Wait calls inside any
        /// branch pause the whole script, so nothing else in this method runs until they return.
        /// </summary>
        private void onTick(object sender, EventArgs e) {

            // This flag stays false until mission state 2 sets it, so the basement door only
            // exists during the heist.
            if (EnterExitBasementBool) {

                switch (EnterExitBasementInt) {

                    // State 0 means the player is outside. A marker is shown at the clubhouse door
                    // and the game waits for the context key.
                    case 0:

                        // World.DrawMarker lasts a single frame, so the marker has to be redrawn
                        // on every tick spent in this state.
                        World.DrawMarker(MarkerType.VerticalCylinder, new Vector3(973.8898f, -101.4782f, 73.84933f), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0.5f, 0.5f, 0.5f), Color.FromArgb(250, 247, 96), false, false, false, null, null, false);
                        
                        // The check point is one unit above the marker's base. A character
                        // standing exactly one unit above that base is at distance 0, and anything
                        // within 1 unit passes.
                        if (Game.Player.Character.Position.DistanceTo(new Vector3(973.8898f, -101.4782f, 74.84933f)) < 1f) {

                            DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to enter the basement");

                            if (Game.IsControlJustPressed(GTA.Control.Context)) {

                                // Waits one second before the state changes, so the fade-out in
                                // state 1 starts a second after the key press.
                                Script.Wait(1000);

                                EnterExitBasementInt = 1;

                            }

                        }


                        break;


                    // State 1 runs once: it fades out, moves the player into the basement, fades
                    // back in and hands over to state 2.
                    case 1:

                        // The one-second wait after FadeOut matches the fade length, so the
                        // teleport below happens while the screen is fully black.
                        GTA.UI.Screen.FadeOut(1000);

                        Script.Wait(1000);

                        // Heading minus itself is zero, so the camera is placed straight behind
                        // the character's own heading, with level pitch.
                        GameplayCamera.RelativeHeading = Game.Player.Character.Heading - Game.Player.Character.Heading;
                        GameplayCamera.RelativePitch = 0f;
                        Game.Player.CanControlCharacter = true;

                        // Position and heading are set together so the player arrives facing a
                        // fixed direction inside the basement.
                        Game.Player.Character.Position = new Vector3(844.134f, -3004.972f, -45.39998f);
                        Game.Player.Character.Heading = 356.6786f;


                        Script.Wait(500);

                        GTA.UI.Screen.FadeIn(1000);

                        // Walks a copy of proplist and raises each non-null prop by 0.0001 units,
                        // rewriting every prop's position after the teleport. Null entries are
                        // skipped.
                        foreach (Prop prop in proplist.ToList()) {

                            if (prop != null) {

                                Vector3 newpos = prop.Position;

                                newpos.Z += 0.0001f;

                                prop.Position = newpos;

                            }

                        }


                        // The state advances as soon as FadeIn is issued. It does not wait for the
                        // fade to finish.
                        EnterExitBasementInt = 2;

                        break;

                    // State 2 mirrors state 0 at the basement spawn point: it draws the exit
                    // marker and waits for the context key within 1 unit.
                    case 2:

                        World.DrawMarker(MarkerType.VerticalCylinder, new Vector3(844.134f, -3004.972f, -45.39998f), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0.5f, 0.5f, 0.5f), Color.FromArgb(250, 247, 96), false, false, false, null, null, false);

                        // As at the door, the check point is one unit above the drawn marker's
                        // base.
                        if (Game.Player.Character.Position.DistanceTo(new Vector3(844.134f, -3004.972f, -44.39998f)) < 1f) {

                            DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to exit the basement.");

                            if (Game.IsControlJustPressed(GTA.Control.Context)) {

                                Script.Wait(1000);

                                EnterExitBasementInt = 3;

                            }

                        }

                        break;

                    // State 3 mirrors state 1 in reverse. The player is placed back at the
                    // clubhouse door, and the state returns to 0 so the door marker shows again.
                    case 3:

                        GTA.UI.Screen.FadeOut(1000);

                        Script.Wait(1000);

                        GameplayCamera.RelativeHeading = Game.Player.Character.Heading - Game.Player.Character.Heading;
                        GameplayCamera.RelativePitch = 0f;
                        Game.Player.CanControlCharacter = true;

                        // This is the same spot where the state 0 marker is drawn, so the player
                        // lands on the entry marker after leaving.
                        Game.Player.Character.Position = new Vector3(973.8898f, -101.4782f, 73.84933f);
                        Game.Player.Character.Heading = 309.27832f;

                        Script.Wait(500);

                        GTA.UI.Screen.FadeIn(1000);


                        EnterExitBasementInt = 0;


                        break;

                }

            }

            // takebar is switched on in mission state 2 and off in state 7. Only takebarint 0
            // draws anything, and state 7 also sets it to -1.
            if (takebar) {

                switch (takebarint) {


                    case 0:

                        // The sprite, label and current take value are drawn again every tick that
                        // this case is active.
                        drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f, 0.21f, 0.04f, 255, 255, 255, 175);
                        drawText2("TAKE", 0.88f, 0.957f, 0.35f, 255, 255, 255);
                        drawNumber(take, 0.91f, 0.952f, 0.48f, 255, 255, 255);

                        break;

                }

            }


            // Each MissionIndex case either runs once and advances, or polls a condition every
            // tick until it can advance.
            if (MissionActive) {


                switch (MissionIndex) {

                    // State 0 runs for a single tick. It loads the interior IPL, adds the start
                    // blip and moves straight to state 1.
                    case 0:

                        LOADIPL("bkr_bi_hw1_13_int");

                        BlipAdd(new Vector3(983.9213f, -106.3559f, 74.35323f), "Lost MC Clubhouse Heist", BlipColor.Brown, 492, false);


                        MissionIndex = 1;

                        break;

                    case 1:

                        // The start prompt appears within 5 units of the same point the blip was
                        // placed at.
                        if (Game.Player.Character.Position.DistanceTo(new Vector3(983.9213f, -106.3559f, 74.35323f)) < 5f) {

                            DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to start the Lost MC Clubhouse Heist");

                            if (Game.IsControlJustPressed(GTA.Control.Context)) {

                                Function.Call((Hash)0xAA5F02DB48D704B9, 0);

                                Function.Call(Hash.PREPARE_MUSIC_EVENT, "MP_MC_242_START_MUSIC_STA");

                                // This needs bliplist to hold at least one blip, and it deletes
                                // the one at index 0.
                                bliplist[0].Delete();

                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "CHECKPOINT_PERFECT", "HUD_MINI_GAME_SOUNDSET", 1);


                                // HUD and radar are switched with false, false here. State 2 and
                                // onAborted call this with true, true.
                                HudandRadar(false, false);

                                Function.Call(Hash.PREPARE_MUSIC_EVENT, "MP_MC_242_START_MUSIC_STA");
                                // These four audio flags are set to true for the mission. State 8
                                // and onAborted set each of them back to false.
                                Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", true);
                                Function.Call(Hash.SET_AUDIO_FLAG, "DisableFlightMusic", true);
                                Function.Call(Hash.SET_AUDIO_FLAG, "FrontendRadioDisabled", true);
                                Function.Call(Hash.SET_AUDIO_FLAG, "PoliceScannerDisabled", true);

                                Script.Wait(1000);


                                MissionIndex = 2;

                            }

                        }

                        break;

                    case 2:

                        // State 2 runs once, behind a fade. Everything between this FadeOut and
                        // the FadeIn near the end of the case happens while the screen is dark.
                        GTA.UI.Screen.FadeOut(1000);

                        Script.Wait(1000);

                        // Turns on the take bar. takebarint 0 is the only value the take bar
                        // switch draws for.
                        takebar = true;
                        takebarint = 0;

                        StopAllAnimPostFX();

                        Game.Player.Character.IsVisible = true;

                        Function.Call(Hash.TRIGGER_MUSIC_EVENT, "MP_MC_242_START_MUSIC_STA");
                        Function.Call(Hash.TRIGGER_MUSIC_EVENT, "MP_MC_242_SUSPENSE");

                        Function.Call((Hash)0xDFC252D8A3E15AB7, true);

                        PlayAnimPostFX("MinigameTransitionOut", 1000, false);

                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Hit", "RESPAWN_SOUNDSET", true);

                        Function.Call((Hash)0xEFACC8AEF94430D5, 1.0f);

                        StopAllAnimPostFX();


                        HudandRadar(true, true);

                        MissionStartswitch1 = 0;


                        AddDuffelwithvariation(0);



                        GameplayCamera.RelativeHeading = Game.Player.Character.Heading - Game.Player.Character.Heading;
                        GameplayCamera.RelativePitch = 0f;
                        Game.Player.CanControlCharacter = true;


                        // The IPL is requested first. Then the interior is looked up at a point
                        // close to the basement teleport position, and the next two calls act on
                        // that interior id.
                        Function.Call(Hash.REQUEST_IPL, "reh_int_placement_sum2_interior_1_dlc_int_04_sum2_milo_");

                        int interiorId = Function.Call<int>(Hash.GET_INTERIOR_AT_COORDS, 850f, -3000f, -50f);

                        Function.Call((Hash)0x55E86AF2712B36A1, interiorId, "entity_set_style_2");
                        Function.Call((Hash)0x41F37C3427C75AE0, interiorId);

                        // Gives the game one tick after the interior changes before the spawning
                        // below.
                        Script.Yield();

                        // Turns on the basement state machine at the top of this method. It
                        // resumes from whatever EnterExitBasementInt holds at this moment.
                        EnterExitBasementBool = true;

                        // Replaces the custom respawn value with a point at the clubhouse entrance
                        // for the rest of the mission.
                        Respawn.CustomSpawn = new Vector4(984.1196f, -106.0418f, 73.35314f, 35.8966f);

                        // The first wave: six identical armed peds at fixed spots around the
                        // clubhouse entrance.
                        LanviTec.Entity.EnemyPed[] enemyArray = new LanviTec.Entity.EnemyPed[] {

                            new EnemyPed(PedHash.Lost01GMY, new Vector3(985.4871f, -100.8667f, 74.84567f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(987.9567f, -95.03031f, 74.84545f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(980.5551f, -98.44629f, 74.84501f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(977.1233f, -101.092f, 74.84512f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(978.8215f, -92.22142f, 74.84513f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(986.1061f, -91.18536f, 74.84587f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),



                        };

                        // A fresh pool is built each time this state runs, so an earlier pool
                        // object is replaced rather than added to.
                        EnemyPool1 = new EnemyPool();

                        EnemyPool1.AddRange(enemyArray);

                        // Props are spawned while the screen is still black, before the FadeIn
                        // below.
                        PropSpawn();
                        BasementSpawnProps();


                        Script.Wait(500);


                        

                        GTA.UI.Screen.FadeIn(1000);

                        MissionIndex = 3;


                        break;

                    // State 3 calls wallcreator every tick. It advances only once check2 equals 1.
                    case 3:

                        wallcreator("LOST MC ClUBHOUSE HEIST", "CELEB_MISSION", "HUD_COLOUR_BLACK", "");

                        


                        if (check2 == 1) {

                            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "MP_MC_242_ACTION");

                            

                            ShowSubtitle("Search the ~y~Lost Mc Clubhouse~w~ for ~g~Loot.");

                            // Both looting indices are reset to 0 before the loot phase begins.
                            OnTheGoLooting.trollygrabs.mainindex = 0;

                            OnTheGoLooting.allgrabs.indexint = 0;

                            // The first wave is alerted at the moment the loot phase starts.
                            EnemyPool1.IsGroupAlerted = true;

                            MissionIndex = 4;

                        }

                        break;


                    // In states 4 to 6, the pool is updated and SetRespawnStat(false) is called on
                    // every tick.
                    case 4:

                        ShowSubtitle("Search the ~y~Lost Mc Clubhouse~w~ for ~g~Loot.");

                        // The null check means this state does not depend on state 2 having built
                        // a pool.
                        if (EnemyPool1 != null) {

                            EnemyPool1.Update();

                        }

                        

                        Respawn.SetRespawnStat(false);

                        // Moves to state 5 once animsfinishedcheck reaches 1 or more.
                        if (animsfinishedcheck >= 1) {

                            MissionIndex = 5;

                        }

                        break;

                    case 5:

                        ShowSubtitle("Continue searching the ~y~Lost Mc Clubhouse~w~ for ~g~Loot~w~ or leave.");

                        if (EnemyPool1 != null) {

                            EnemyPool1.Update();

                        }

                        Respawn.SetRespawnStat(false);


                        // Coming back within 2.5 units of this entrance point swaps the first wave
                        // for the second.
                        if (Game.Player.Character.Position.DistanceTo(new Vector3(982.2411f, -103.7076f, 74.84872f)) < 2.5f) {



                            // Clears the old pool, waits 50 ms, then replaces EnemyPool1 with a
                            // new pool holding the second wave.
                            EnemyPool1.Clear();

                            Script.Wait(50);

                            // The second wave has ten peds spread across the area outside the
                            // clubhouse.
                            LanviTec.Entity.EnemyPed[] enemyArray2 = new LanviTec.Entity.EnemyPed[] {

                            new EnemyPed(PedHash.Lost01GMY, new Vector3(990.1863f, -105.8802f, 74.31342f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(983.2183f, -116.4174f, 73.91618f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(974.7749f, -111.0361f, 74.35314f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(970.0123f, -113.2078f, 74.35314f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(979.4186f, -123.3864f, 74.01555f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(978.6257f, -133.7426f, 73.59498f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(975.0182f, -137.6024f, 74.19707f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(977.8525f, -145.2269f, 74.24053f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(958.0266f, -137.466f, 74.45641f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),
                            new EnemyPed(PedHash.Lost01GMY, new Vector3(954.0533f, -126.0774f, 74.35915f), 0.0f, 7f, 7f, 7f, 0.7f, BlipSprite.Enemy, BlipColor.Red, true, WeaponHash.TacticalRifle),

                             };

                            EnemyPool1 = new EnemyPool();

                            EnemyPool1.AddRange(enemyArray2);

                            // The second wave starts alerted, so it engages right away instead of
                            // waiting for a trigger.
                            EnemyPool1.IsGroupAlerted = true;

                            MissionIndex = 6;



                        }


                        break;

                    case 6:

                        ShowSubtitle("Clear the area of ~r~Lost MC Bikers.");

                        if (EnemyPool1 != null) {

                            EnemyPool1.Update();

                        }
 
                        Respawn.SetRespawnStat(false);

                       

                        // The count must equal exactly 10, which is the number of peds in the
                        // second wave. For example, with 9 dead the state stays at 6, and the
                        // tenth kill moves it to 7.
                        if (EnemyPool1.DeadCount == 10) {

                            MissionIndex = 7;

                             

                        }

                        break;

                    case 7:


                        ShowSubtitle("Leave the area.");

                        // Passes when the player is more than 150 units from the same entrance
                        // point used in state 5.
                        if (Game.Player.Character.Position.DistanceTo(new Vector3(982.2411f, -103.7076f, 74.84872f)) > 150) {

                            // scaleformshowing is raised here, and state 8 waits for it to become
                            // false.
                            missionpassedscreen = 1;

                            scaleformshowing = true;

                            // Turning takebar off also hides the take HUD. takebarint -1 matches
                            // no take bar case.
                            takebar = false;
                            takebarint = -1;

                            // Clears the second wave before the passed screen is shown.
                            EnemyPool1.Clear();




                            MissionIndex = 8;

                        }

                        break;

                    case 8:


                        // Called every tick while in state 8, until scaleformshowing becomes
                        // false.
                        missionpassedscale2();

                        if (!scaleformshowing) {


                            // Reverses the four audio flags that were set to true in state 1.
                            Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", false);
                            Function.Call(Hash.SET_AUDIO_FLAG, "DisableFlightMusic", false);
                            Function.Call(Hash.SET_AUDIO_FLAG, "FrontendRadioDisabled", false);
                            Function.Call(Hash.SET_AUDIO_FLAG, "PoliceScannerDisabled", false);


                            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_SCORE_STOP");

                            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");

                            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");

                            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_STOP_SCORE");

                            if (bliplist.Count >= 0) {


                                // Each loop walks a ToList copy so it can Remove from the real
                                // list without breaking the enumeration. An empty list just gives
                                // no passes.
                                foreach (var blip in bliplist.ToList()) {

                                    if (blip != null) {
                                        blip.Delete();
                                        bliplist.Remove(blip);
                                    }

                                }

                            }

                            if (pedlist.Count >= 0) {


                                foreach (var ped in pedlist.ToList()) {

                                    if (ped != null) {

                                        // The blip is looked up before the ped is deleted; a
                                        // handle of 0 means no blip was found, and the delete is
                                        // then skipped.
                                        Blip ReturnBlip = Function.Call<Blip>(Hash.GET_BLIP_FROM_ENTITY, ped);

                                        if (ReturnBlip.Handle != 0) {

                                            ReturnBlip.Delete();

                                        }

                                        ped.Delete();
                                        pedlist.Remove(ped);


                                    }

                                }

                            }

                            if (proplist.Count >= 0) {

                                foreach (var prop in proplist.ToList()) {

                                    if (prop != null) {
                                        prop.Delete();
                                        proplist.Remove(prop);
                                    }

                                }

                            }


                            

                            // The take is paid out once, because the state moves to -1 right
                            // afterwards.
                            Game.Player.Money += take;

                            // -1 matches no case, so the mission switch does nothing on later
                            // ticks.
                            MissionIndex = -1;

                        }

                        break;

                    // Requests the script on each tick. Once it has loaded, it starts the script
                    // and marks it as no longer needed.
                    case 9:



                        Function.Call(Hash.REQUEST_SCRIPT, "net_hacking_fingerprint_retro");

                        if (Function.Call<bool>(Hash.HAS_SCRIPT_LOADED, "net_hacking_fingerprint_retro")) {

                            Function.Call(Hash.START_NEW_SCRIPT, "net_hacking_fingerprint_retro", 1424);
                            Function.Call(Hash.SET_SCRIPT_AS_NO_LONGER_NEEDED, "net_hacking_fingerprint_retro");

                        }

                        break;

                }


            }

        }




        private void onKeyDown(object sender, KeyEventArgs e) {

            if (e.KeyCode == Keys.L){

               

            }

            if (e.KeyCode == Keys.Z) {

                

            }

           
           

        }






        /// <summary>
        /// Runs when the script is aborted. It clears the enemy pool, every tracked entity and blip
        /// list, the alarm sounds and the mission audio state, whatever mission state was reached.
        /// </summary>
        private void onAborted(object sender, EventArgs e) {


            {

                // The null-conditional covers an abort that happens before mission state 2 ever
                // built a pool.
                EnemyPool1?.Clear();
                blipsappear = true;
                blipsappearint = 0;
                blipsdisappear = false;
                blipsdisappearint = -1;
                Function.Call((Hash)0xD220BDD222AC4A1E);
                Function.Call((Hash)0x440AF51A3462B86F);

                startAlarms = false;

                // Each alarm sound is stopped before its id is released. Alarm_Sounds and thealarm
                // are then zeroed, while alarmsoundint1 keeps its value.
                Function.Call(Hash.STOP_SOUND, alarmsoundint1);
                Function.Call(Hash.RELEASE_SOUND_ID, alarmsoundint1);
                Function.Call(Hash.STOP_SOUND, Alarm_Sounds);
                Function.Call(Hash.RELEASE_SOUND_ID, Alarm_Sounds);
                Function.Call(Hash.STOP_SOUND, thealarm);
                Function.Call(Hash.RELEASE_SOUND_ID, thealarm);

                Alarm_Sounds = 0;
                thealarm = 0;

                if (bliplist.Count >= 0) {


                    // Uses the same copy-then-remove pattern as state 8, so each list ends up
                    // without its non-null entries, and those entities and blips are deleted.
                    foreach (var blip in bliplist.ToList()) {

                        if (blip != null) {
                            blip.Delete();
                            bliplist.Remove(blip);
                        }

                    }

                }

                if (pedlist.Count >= 0) {


                    foreach (var ped in pedlist.ToList()) {

                        if (ped != null) {

                            // As in state 8, the ped's blip is looked up and deleted before the
                            // ped itself.
                            Blip ReturnBlip = Function.Call<Blip>(Hash.GET_BLIP_FROM_ENTITY, ped);

                            if (ReturnBlip.Handle != 0) {

                                ReturnBlip.Delete();

                            }

                            ped.Delete();
                            pedlist.Remove(ped);


                        }

                    }

                }

                if (carlist.Count >= 0) {

                    foreach (var veh in carlist.ToList()) {

                        if (veh != null) {
                            veh.Delete();
                            carlist.Remove(veh);
                        }

                    }

                }

                if (enemycarlist.Count >= 0) {


                    foreach (var veh in enemycarlist.ToList()) {

                        if (veh != null) {
                            veh.Delete();
                            enemycarlist.Remove(veh);
                        }

                    }

                }

                // Unlike pedlist, enemylist peds are deleted with no blip lookup.
                if (enemylist.Count >= 0) {

                    foreach (var ped in enemylist.ToList()) {

                        if (ped != null) {

                            ped.Delete();
                            enemylist.Remove(ped);


                        }

                    }
                    
                }

                if (proplist.Count >= 0) {

                    foreach (var prop in proplist.ToList()) {

                        if (prop != null) {
                            prop.Delete();
                            proplist.Remove(prop);
                        }

                    }

                }

                if (SubDoorCleanupList.Count >= 0) {

                    foreach (var prop in SubDoorCleanupList.ToList()) {

                        if (prop != null) {
                            prop.Delete();
                            SubDoorCleanupList.Remove(prop);
                        }

                    }

                }



                if (trollylist.Count >= 0) {

                    foreach (var prop in trollylist.ToList()) {

                        if (prop != null) {
                            prop.Delete();
                            trollylist.Remove(prop);
                        }

                    }

                }

                if (trollybliplist.Count >= 0) {


                    foreach (var blip in trollybliplist.ToList()) {

                        if (blip != null) {
                            blip.Delete();
                            trollybliplist.Remove(blip);
                        }

                    }

                }

                if (stacklist.Count >= 0) {

                    foreach (var prop in stacklist.ToList()) {

                        if (prop != null) {
                            prop.Delete();
                            stacklist.Remove(prop);
                        }

                    }

                }

                if (stackbliplist.Count >= 0) {


                    foreach (var blip in stackbliplist.ToList()) {

                        if (blip != null) {
                            blip.Delete();
                            stackbliplist.Remove(blip);
                        }

                    }

                }

                // The same call as at the mission start, but with 5 instead of 0.
                Function.Call((Hash)0xAA5F02DB48D704B9, 5);

                // Sets both blip flags back to the same values assigned at the top of this method.
                blipsdisappear = false;
                blipsappear = true;

                // Mirrors the audio flag reset in state 8, so the flags are cleared even if the
                // mission never finished.
                Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", false);
                Function.Call(Hash.SET_AUDIO_FLAG, "DisableFlightMusic", false);
                Function.Call(Hash.SET_AUDIO_FLAG, "FrontendRadioDisabled", false);
                Function.Call(Hash.SET_AUDIO_FLAG, "PoliceScannerDisabled", false);

                disablewalking = false;

                // Clears any running tasks and gives control back, so the player is not left
                // frozen mid-animation.
                Game.Player.Character.Task.ClearAll();
                Game.Player.CanControlCharacter = true;

                StopAllAnimPostFX();

                HudandRadar(true, true);

                // Repeats the two calls made in mission state 2, with the same arguments.
                Function.Call((Hash)0xEFACC8AEF94430D5, 1.0f);



                Function.Call((Hash)0xDFC252D8A3E15AB7, true);

                Function.Call((Hash)0x0F07E7745A236711);

                Function.Call((Hash)0x1454F2448DE30163, 0);
                Game.Player.Character.IsVisible = true;

                // The same four stop events that state 8 triggers, covering an abort before the
                // mission was passed.
                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_SCORE_STOP");
                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");
                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");
                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_STOP_SCORE");



            }


        }



    }

}
