/*
 * Runs a per-trolley state machine in which the player walks up to a gold trolley, is slid into
 * place, plays the intro, grab and exit clips of the bank cash-grab animation set with a bag prop,
 * and finally has the trolley swapped for a hidden replacement prop. The shared field
 * lootingcreatorg1 holds the current step, and each call runs exactly one case of the switch, so
 * progress needs repeated calls. Several cases block inside Script.Wait loops. Other shared fields
 * carry the chosen trolley, spawned props, scene ids, grab speed and resume phase between calls.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using OnTheGoLooting;
using System.Drawing;
using System.Windows.Forms;
using static GTA.Native.Function;

namespace OnTheGoLooting
{
    partial class trollygrabs : GTA.Script
    {
        private void goldtrollygrab(Prop trolly, string text, string trollyreplacetype)
        {
            if (lootingcreatorg1 != 10 && trolly.Handle != grabbedtrolly.Handle) return;
            switch (lootingcreatorg1)
            {
                case 10:
                    {
                        // Step 10 is the idle step: it draws a marker on every trolley and waits
                        // for the player to stand within 1 unit and press Context.
                        World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0f, 0f, 0f), Color.FromArgb(0, 0, 225));
                        if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1)
                        {
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                            DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to take the " + text);
                            if (Game.IsControlJustPressed(GTA.Control.Context))
                            {
                                grabbedtrolly = trolly;
                              
                                Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                                // Blocks the script until the dictionary is loaded, because the
                                // offset queries and scenes below need its clips.
                                while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "anim@heists@ornate_bank@grab_cash"))
                                {
                                    Script.Wait(0);
                                }
                                Function.Call((Hash)0x8EEDA153AD141BA4, player, true);
                                var trollypos = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_POSITION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0.0f, 2);
                                var trollyrot = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_ROTATION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0.0f, 2);
                                Function.Call(Hash.TASK_PED_SLIDE_TO_COORD, Game.Player.Character, trollypos.X, trollypos.Y, trollypos.Z, trollyrot.Z, 1.0f);
                                // Gives the slide 1.5 seconds to finish before the bag is swapped
                                // in.
                                Script.Wait(1500);
                                DelDuffel();
                                Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                                var bagmodel = new Model("hei_p_m_bag_var22_arm_s");
                                // The request is given 250 ms, but the loop below keeps waiting in
                                // 50 ms steps until the model is loaded.
                                bagmodel.Request(250);
                                if (bagmodel.IsValid && bagmodel.IsInCdImage)
                                {
                                    while (!bagmodel.IsLoaded)
                                        Script.Wait(50);
                                    bagprop6 = World.CreateProp(bagmodel, Game.Player.Character.Position, false, false);
                                    bagprop6.IsPositionFrozen = false;
                                    // The step moves to 1 if either the bag or the gold bar model
                                    // is valid. If neither is, the step stays at 10 with
                                    // grabbedtrolly already set.
                                    lootingcreatorg1 = 1;
                                }
                                var goldbarmodel = new Model("ch_prop_gold_bar_01a");
                                goldbarmodel.Request(25);
                                if (goldbarmodel.IsValid && goldbarmodel.IsInCdImage)
                                {
                                    while (!goldbarmodel.IsLoaded)
                                        Script.Wait(50);
                                    handlootprop = World.CreateProp(goldbarmodel, Game.Player.Character.Position, false, false);
                                    handlootprop.IsPositionFrozen = false;
                                    handlootprop.IsVisible = false;
                                    lootingcreatorg1 = 1;
                                }
                            }

                        }
                        break;
                    }
                case 1:
                    var trollyreplacemodel = new Model(trollyreplacetype);
                    trollyreplacemodel.Request(10000);
                    if (trollyreplacemodel.IsValid && trollyreplacemodel.IsInCdImage)
                    {
                        while (!trollyreplacemodel.IsLoaded)
                            Script.Wait(50);
                        trollyreplace = World.CreatePropNoOffset(trollyreplacemodel, trolly.Position, true);
                        trollyreplace.Rotation = new Vector3(0.0f, 0.0f, trolly.Rotation.Z);
                        trollyreplace.IsPositionFrozen = true;
                        trollyreplace.IsVisible = false;
                        trollyreplacelist.Add(trollyreplace);
                        lootingcreatorg1 = 2;
                    }
                    break;
                case 2:
                    trollyreplacescene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trollyreplace.Position.X, trollyreplace.Position.Y, trollyreplace.Position.Z, trollyreplace.Rotation.X, trollyreplace.Rotation.Y, trollyreplace.Rotation.Z, 2);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trollyreplace, trollyreplacescene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, trollyreplacescene, .999f);
                    lootingcreatorg1 = 20;
                    break;
                // Step 20 sets up the script camera and starts the intro clip for the player and
                // the bag on a shared scene.
                case 20:
                    {
                        Vector3 position = Game.Player.Character.GetOffsetPosition(new Vector3(0f, 0.1f, 0f));
                        Vector3 offsetpos = Game.Player.Character.GetOffsetPosition(new Vector3(.7f, 1.9f, .2f));
                        Vector3 cameraPos = polar3DToWorld3D(position, _radius, _polarAngleDeg, _azimuthAngleDeg);
                        // Retries once per frame until a camera is created at the polar offset
                        // around a point 0.1 in front of the player.
                        while (CutsceneCam == null)
                        {
                            CutsceneCam = World.CreateCamera(cameraPos, new Vector3(0.0f, 0.0f, 0.0f), 50.0f);
                            Script.Wait(0);
                        }
                        CamRotate();
                        // From here on CutsceneCam refers to whatever camera is rendering after
                        // CamRotate, not necessarily the one created above.
                        CutsceneCam = World.RenderingCamera;
                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                        // Two scenes share the trolley's transform: scene11 drives the player and
                        // bag, and scene12 is kept for the trolley's own clip.
                        goldanimscene11 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        goldanimscene12 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, goldanimscene11, "anim@heists@ornate_bank@grab_cash", "intro", 4f, -15f, 3341, 16, 1148846080, 0);
                        Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, goldanimscene11, "bag_intro", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                        lootingcreatorg1 = 30;
                        break;
                    }
                // Step 30 blocks until the intro clip ends, then starts the grab loop.
                case 30:
                    while (!Function.Call<bool>(Hash.HAS_ENTITY_ANIM_FINISHED, Game.Player.Character, "anim@heists@ornate_bank@grab_cash", "intro", 3))
                    {
                        if (Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 0 || Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 1 || Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 2)
                        {
                            CamRotate();
                            GameplayCamera.RelativeHeading = CutsceneCam.Rotation.Z - Game.Player.Character.Heading;
                            if (!Function.Call<bool>(Hash.IS_CAM_RENDERING, CutsceneCam))
                            {
                                Function.Call(Hash.RENDER_SCRIPT_CAMS, true, true, 2000, false, false, false);
                            }
                        }
                        if (Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 4)
                        {
                            World.RenderingCamera = null;
                        }
                        Script.Wait(0);
                    }
                    CamRotate();
                    // The grab only starts when the intro scene is at its end and the player is
                    // within 1.5 units. Otherwise the step stays at 30 and the next call checks
                    // again.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, goldanimscene11) > .99f)
                    {
                        World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0f, 0f, 0f), Color.FromArgb(0, 0, 225));
                        if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.5)
                        {
                            TimerBar2 = true;
                            // Attaches the hidden gold bar to one of the player's bones, so it
                            // follows the hand during the grab clip.
                            Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, handlootprop, Game.Player.Character, Function.Call<int>(Hash.GET_PED_BONE_INDEX, Game.Player.Character, 60309), 0f, 0f, 0f, 0f, 0f, 0f, false, false, false, false, 0, true);
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                            goldanimscene11 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                            goldanimscene12 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                            Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, goldanimscene11, "anim@heists@ornate_bank@grab_cash", "grab", 4f, -15f, 3341, 16, 1148846080, 0);
                            Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, goldanimscene11, "bag_grab", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                            // The trolley plays its disappear clip on scene12 while the player and
                            // bag grab on scene11. Both scenes get the same phase and rate below,
                            // which keeps the cart emptying in step with the hands.
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trolly, goldanimscene12, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 3.0f, 3.0f, 0, 1000.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, goldanimscene11, setanimagaingold1);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, goldanimscene12, setanimagaingold1);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, cashspeed);
                            // Set only after the rates are applied. On the next call, step 31 sees
                            // .3, which is at or below .5, so it clamps to .5 and reapplies that
                            // rate to both scenes.
                            cashspeed = .3f;
                            lootingcreatorg1 = 31;
                        }
                    }
                    break;
                // Step 31 is the interactive grab. Clicking raises the speed and letting go lowers
                // it, and the clip can pause or finish, all while the player stays within 1.5
                // units.
                case 31:
                    CamRotate();
                    World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0f, 0f, 0f), Color.FromArgb(0, 0, 225));
                    if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.5)
                    {
                        DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ To Grab Faster, Stop Clicking ~INPUT_ATTACK~ To Grab Slower ");
                        // Each click adds .1 and pushes gametimer 800 ms ahead. For example, three
                        // clicks from .7 give about 1.0.
                        if (Game.IsControlJustPressed(GTA.Control.Attack))
                        {
                            // left mouse click
                            gametimer = Game.GameTime + 800;
                            cashspeed += .1f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, cashspeed);
                        }
                        // While Attack is not held, the speed drops by .1 once the timer passes,
                        // then again every 400 ms. From 1.0, the first drop comes 800 ms after the
                        // last click, then about .9, .8, .7, .6, .5 at 400 ms intervals.
                        if (!Game.IsControlPressed(GTA.Control.Attack))
                        {
                            // left mouse click
                            if (Game.GameTime > gametimer)
                            {
                                cashspeed -= .1f;
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, cashspeed);
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, cashspeed);
                                gametimer = Game.GameTime + 400;
                            }
                        }
                        // Caps the speed at 1.15 and reapplies it to both scenes.
                        if (cashspeed > 1.15f)
                        {
                            cashspeed = 1.15f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, cashspeed);
                        }
                        if (cashspeed <= .5f)
                        {
                            cashspeed = .5f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, cashspeed);
                        }
                        // At minimum speed, once the clip fires its RELEASE_CASH_DESTROY event,
                        // the current phase is saved and both scenes are frozen at rate 0, then
                        // the player is moved into the idle loop.
                        if (cashspeed == .5f && Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<Hash>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY")))
                        {
                            setanimagaingold1 = Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, goldanimscene11);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, 0.0f);
                            lootingcreatorg1 = 32;
                        }
                        // Once the grab clip is past 99%, the step goes to 40, which waits for
                        // 99.9% before paying out.
                        if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, goldanimscene11) > .99f)
                        {
                            lootingcreatorg1 = 40;
                        }
                    }
                    break;
                // Step 32 starts the idle clip for the player and bag on their own scene, then
                // moves straight to 33.
                case 32:
                    CamRotate();
                    goldanimidle21 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y,
                        trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, goldanimidle21, "anim@heists@ornate_bank@grab_cash", "grab_idle", 4f, -15f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, goldanimidle21, "bag_grab_idle", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    lootingcreatorg1 = 33;
                    break;
                case 33:
                    CamRotate();
                    // Rewinds the idle scene to 0 near its end, so it loops until the player
                    // clicks.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, goldanimidle21) > .99f)
                    {
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, goldanimidle21, 0.0f);
                    }
                    DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ to start grabbing again.");
                    // A click resets the speed to .7, stops the idle scene and gives 800 ms before
                    // the speed starts dropping again.
                    if (Game.IsControlJustPressed(GTA.Control.Attack))
                    {
                        cashspeed = .7f;
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimidle21, 0.0f);
                        gametimer = Game.GameTime + 800;
                        lootingcreatorg1 = 34;
                    }
                    break;
                // Step 34 needs new scenes because step 32 tasked the player onto the idle scene.
                // It restarts the grab from the saved phase at .7 and returns to 31.
                case 34:
                    CamRotate();
                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                    goldanimscene11 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    goldanimscene12 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, goldanimscene11, "anim@heists@ornate_bank@grab_cash", "grab", 4f, -15f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, goldanimscene11, "bag_grab", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trolly, goldanimscene12, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 3.0f, 3.0f, 0, 1000.0f);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, goldanimscene11, setanimagaingold1);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, goldanimscene12, setanimagaingold1);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, cashspeed);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, cashspeed);
                    lootingcreatorg1 = 31;
                    break;
                // Step 40 pays out when the grab scene passes phase .999, then starts the exit
                // clip.
                case 40:
                    CamRotate();
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, goldanimscene11) > .999f)
                    {
                        handlootprop.Delete();
                        // Each completed trolley adds 75600 to Name.MAIN.take.
                        Name.MAIN.take += 75600;
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        // Heading minus itself is 0, so the gameplay camera is turned back
                        // directly behind the player with level pitch.
                        GameplayCamera.RelativeHeading = (Game.Player.Character.Heading - Game.Player.Character.Heading);
                        GameplayCamera.RelativePitch = 0f;
                        // Hands rendering back from the script camera with a 2500 ms blend.
                        Function.Call(Hash.RENDER_SCRIPT_CAMS, false, true, 2500, false, false, 0);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene11, 0f);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, goldanimscene12, 1f);
                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                        goldanimscene11 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        goldanimscene12 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        // The exit clip for the player and bag runs on scene12, so step 50 watches
                        // scene12's phase.
                        Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, goldanimscene12, "anim@heists@ornate_bank@grab_cash", "exit", 4f, -15f, 3341, 16, 1148846080, 0);
                        Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, goldanimscene12, "bag_exit", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        lootingcreatorg1 = 50;
                    }
                    break;

                // Step 50 waits for the exit clip to pass 99%, then cleans up and returns the
                // state machine to idle.
                case 50:
                    CamRotate();
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, goldanimscene12) > .99f)
                    {
                        TimerBar2 = false;
                        if (CutsceneCam != null)
                        {
                            CutsceneCam.Delete();
                            CutsceneCam = null;
                        }
                        World.RenderingCamera = null;
                        trolly.IsPositionFrozen = true;
                        trolly.MarkAsNoLongerNeeded();
                        trolly.Delete();
                        trollyreplace.IsVisible = true;
                        // Resetting the resume phase and speed makes the next trolley start its
                        // grab from the beginning at .7.
                        setanimagaingold1 = 0f;
                        setanimagain2gold1 = 0f;
                        cashspeed = .7f;
                        bagprop6.Delete();
                        AddDuffel();
                        handlootprop.Delete();
                        Game.Player.Character.Task.ClearAll();
                        Function.Call((Hash)0x8EEDA153AD141BA4, player, false);
                        // Counts one finished loot in Name.MAIN.animsfinishedcheck.
                        Name.MAIN.animsfinishedcheck++;
                        lootingcreatorg1 = 10;

                    }
                    break;
            }
        }
    }
}
