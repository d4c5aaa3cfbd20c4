/*
 * Runs the cash trolley grab as a step machine. cashtrollygrab is called once per tick for each
 * trolley prop, and the step in lootingcreator2c1, together with grabbedtrolly, lets only one
 * trolley advance at a time. Steps 10, 1, 20 and 30 block inside Script.Wait loops while they load
 * models and animations, slide the player into place and play the intro; the other steps do one
 * short action and return. Scene handles, cashspeed, the saved phase setanimagaincash1 and the
 * props bagprop6, handlootprop and trollyreplace2 are fields, so each step reads what an earlier
 * step stored. StartCashGrabScenes builds the grab scenes both when the grab starts and when it
 * resumes after a pause.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System.Drawing;

namespace OnTheGoLooting
{
    partial class trollygrabs : Script
    {
        /// <summary>
        /// Runs one step of the cash trolley grab per call, with the step kept in lootingcreator2c1:
        /// 10 waits for the player, 1 and 2 prepare the emptied trolley, 20 to 34 play the intro, the
        /// grab and the pause loop, and 40 and 50 add the take and clean up before returning to 10.
        /// Each released bundle adds MoneyAmmountTrolly through the TimerBar watcher in OnTick.
        /// </summary>
        private void cashtrollygrab(Prop trolly, string text, string trollyreplacetype)
        {
            // While a grab runs (any step but 10), calls for other trolleys return at once, so
            // only grabbedtrolly advances. At step 10 the handle check is skipped, so every
            // trolley draws its marker and can be picked, even before grabbedtrolly has ever been
            // set.
            if (lootingcreator2c1 != 10 && trolly.Handle != grabbedtrolly.Handle) return;
            switch (lootingcreator2c1)
            {
                case 10:
                    World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0f, 0f, 0f), Color.FromArgb(0, 0, 225));
                    // The prompt only shows within 1 metre. The dictionary is requested on every
                    // frame in range, so the load loop after the key press usually ends quickly.
                    if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1)
                    {
                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to take the " + text);
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            grabbedtrolly = trolly;
                            while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "anim@heists@ornate_bank@grab_cash"))
                            {
                                Script.Wait(0);
                            }
                            // Paired with the same call with false at step 50, when the grab ends.
                            Function.Call((Hash)0x8EEDA153AD141BA4, player, true);
                            // The intro clip's start offset is found from the trolley's position
                            // and rotation. Only the Z of the rotation is used below, as the
                            // heading the player slides to.
                            var trollypos = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_POSITION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0.0f, 2);
                            var trollyrot = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_ROTATION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0.0f, 2);
                            Function.Call(Hash.TASK_PED_SLIDE_TO_COORD, Game.Player.Character, trollypos.X, trollypos.Y, trollypos.Z, trollyrot.Z, 1.0f);
                            // Gives the slide 1.5 s to finish. The whole script waits during this
                            // time, not just this trolley.
                            Script.Wait(1500);
                            // DelDuffel here and AddDuffel at step 50 bracket the grab, while
                            // bagprop6 plays the bag clips.
                            DelDuffel();
                            var bagmodel = new Model("hei_p_m_bag_var22_arm_s");
                            bagmodel.Request(250);
                            // Either model being valid moves the step to 1. If neither is valid,
                            // the step stays at 10, although grabbedtrolly is already set.
                            if (bagmodel.IsValid && bagmodel.IsInCdImage)
                            {
                                while (!bagmodel.IsLoaded)
                                    Script.Wait(50);
                                bagprop6 = World.CreateProp(bagmodel, Game.Player.Character.Position, false, false);
                                bagprop6.IsPositionFrozen = false;
                                lootingcreator2c1 = 1;
                            }
                            var cashpilemodel = new Model("hei_prop_heist_cash_pile");
                            // The short request timeout does not matter here, because the IsLoaded
                            // loop does the waiting.
                            cashpilemodel.Request(25);
                            if (cashpilemodel.IsValid && cashpilemodel.IsInCdImage)
                            {
                                while (!cashpilemodel.IsLoaded)
                                    Script.Wait(50);
                                // Hidden until a bundle is lifted; attached to the hand at 30.
                                handlootprop = World.CreateProp(cashpilemodel, Game.Player.Character.Position, false, false);
                                handlootprop.IsPositionFrozen = false;
                                handlootprop.IsVisible = false;
                                lootingcreator2c1 = 1;
                            }
                        }
                    }
                    break;
                case 1:
                    var trollyreplacemodel = new Model(trollyreplacetype);
                    trollyreplacemodel.Request(10000);
                    // If the emptied model is not valid, the step stays at 1 and the request is
                    // retried on the next call.
                    if (trollyreplacemodel.IsValid && trollyreplacemodel.IsInCdImage)
                    {
                        while (!trollyreplacemodel.IsLoaded)
                            Script.Wait(50);
                        // The emptied trolley waits hidden where the full one stands until 50.
                        trollyreplace2 = World.CreatePropNoOffset(trollyreplacemodel, trolly.Position, true);
                        // Only the trolley's yaw is copied, so the emptied trolley stands upright
                        // whatever the full one's pitch and roll.
                        trollyreplace2.Rotation = new Vector3(0.0f, 0.0f, trolly.Rotation.Z);
                        trollyreplace2.IsPositionFrozen = true;
                        trollyreplace2.IsVisible = false;
                        // Every emptied trolley created is kept in trollyreplacelist;
                        // trollyreplace2 only holds the latest one.
                        trollyreplacelist.Add(trollyreplace2);
                        lootingcreator2c1 = 2;
                    }
                    break;
                case 2:
                    trollyreplacescene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trollyreplace2.Position.X, trollyreplace2.Position.Y, trollyreplace2.Position.Z, trollyreplace2.Rotation.X, trollyreplace2.Rotation.Y, trollyreplace2.Rotation.Z, 2);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trollyreplace2, trollyreplacescene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    // Jumping the emptied trolley's clip to phase .999 leaves it in the clip's end
                    // pose, so it matches the full trolley once the swap happens at step 50.
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, trollyreplacescene, .999f);
                    lootingcreator2c1 = 20;
                    break;
                case 20:
                    // The camera is placed on a sphere of radius _radius, at the two stored
                    // angles, around a point 0.1 m in front of the player.
                    Vector3 position = Game.Player.Character.GetOffsetPosition(new Vector3(0f, 0.1f, 0f));
                    Vector3 cameraPos = polar3DToWorld3D(position, _radius, _polarAngleDeg, _azimuthAngleDeg);
                    // Retries with a frame wait until a camera exists. Skipped when a camera is
                    // left over from an earlier call.
                    while (CutsceneCam == null)
                    {
                        CutsceneCam = World.CreateCamera(cameraPos, new Vector3(0.0f, 0.0f, 0.0f), 50.0f);
                        Script.Wait(0);
                    }
                    CamRotate();
                    CutsceneCam = World.RenderingCamera;
                    // syncscene carries the player and the bag, syncscene2 the trolley.
                    syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    // The player plays the intro on syncscene, and the bag plays bag_intro on the
                    // same scene, so the two stay in step.
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@heists@ornate_bank@grab_cash", "intro", 4f, -15f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene, "bag_intro", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    lootingcreator2c1 = 30;
                    break;
                case 30:
                    // Blocks until the intro clip ends, keeping the script camera on the player.
                    while (!Function.Call<bool>(Hash.HAS_ENTITY_ANIM_FINISHED, Game.Player.Character, "anim@heists@ornate_bank@grab_cash", "intro", 3))
                    {
                        // In follow view mode 4 the script camera is dropped and the game's camera
                        // renders. In other modes the script camera is kept rendering, with the
                        // gameplay heading matched to it.
                        if (Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) != 4)
                        {
                            CamRotate();
                            GameplayCamera.RelativeHeading = CutsceneCam.Rotation.Z - Game.Player.Character.Heading;
                            if (!Function.Call<bool>(Hash.IS_CAM_RENDERING, CutsceneCam))
                            {
                                Function.Call(Hash.RENDER_SCRIPT_CAMS, true, true, 2000, false, false, false);
                            }
                        }
                        else
                        {
                            World.RenderingCamera = null;
                        }
                        Script.Wait(0);
                    }
                    CamRotate();
                    // If the phase or the 1.5 m distance check fails, the step stays at 30. The
                    // next call finds the intro already finished, skips the loop and checks again.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > .99f && Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.5)
                    {
                        // Arms the bundle watcher: each RELEASE_CASH_DESTROY adds MoneyAmmountTrolly.
                        TimerBar = true;
                        TimerBarInt = 0;
                        Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, handlootprop, Game.Player.Character, Function.Call<int>(Hash.GET_PED_BONE_INDEX, Game.Player.Character, 60309), 0f, 0f, 0f, 0f, 0f, 0f, false, false, false, false, 0, true);
                        StartCashGrabScenes(trolly);
                        // Starts at .3, below the floor. On step 31's first pass the clamp lifts
                        // it to .5, or to .4 and then .5 if a click lands at once.
                        cashspeed = .3f;
                        lootingcreator2c1 = 31;
                    }
                    break;
                case 31:
                    CamRotate();
                    World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0f, 0f, 0f), Color.FromArgb(0, 0, 225));
                    // Out of range, the scenes keep their last rate, and the step cannot move on
                    // until the player is back within 1.5 m.
                    if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.5)
                    {
                        DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ To Grab Faster, Stop Clicking ~INPUT_ATTACK~ To Grab Slower ");
                        if (Game.IsControlJustPressed(GTA.Control.Attack))
                        {
                            // Each click adds .1 and holds off the slowdown for 800 ms.
                            gametimer = Game.GameTime + 800;
                            // Example: from .7, three quick clicks give .8, .9 and 1.0. Once 800
                            // ms pass with no press, the speed drops by .1 every 400 ms down to
                            // the floor.
                            cashspeed += .1f;
                        }
                        else if (!Game.IsControlPressed(GTA.Control.Attack) && Game.GameTime > gametimer)
                        {
                            cashspeed -= .1f;
                            gametimer = Game.GameTime + 400;
                        }
                        // Speed stays within .5 to 1.15.
                        if (cashspeed > 1.15f)
                        {
                            cashspeed = 1.15f;
                        }
                        // Using <= lets the float rounding of repeated .1 steps settle exactly on
                        // .5f. The == check below depends on that exact value.
                        if (cashspeed <= .5f)
                        {
                            cashspeed = .5f;
                        }
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                        // A bundle released at the slowest speed pauses the grab; 34 resumes it here.
                        if (cashspeed == .5f && Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<Hash>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY")))
                        {
                            // The phase saved here is where StartCashGrabScenes restarts the grab
                            // clip at step 34.
                            setanimagaincash1 = Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            lootingcreator2c1 = 32;
                        }
                        if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > .99f)
                        {
                            lootingcreator2c1 = 40;
                        }
                    }
                    break;
                case 32:
                    CamRotate();
                    // The idle clip gets its own scene at the trolley. The stopped grab scenes are
                    // not reused.
                    idle = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, idle, "anim@heists@ornate_bank@grab_cash", "grab_idle", 4f, -15f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, idle, "bag_grab_idle", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    lootingcreator2c1 = 33;
                    break;
                case 33:
                    CamRotate();
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, idle) > .99f)
                    {
                        // Resetting the phase near the end makes the idle clip loop for as long as
                        // the player waits.
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, idle, 0.0f);
                    }
                    DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ to start grabbing again.");
                    if (Game.IsControlJustPressed(GTA.Control.Attack))
                    {
                        cashspeed = .7f;
                        // Stops the idle clip. Resuming uses speed .7, with the same 800 ms grace
                        // a click gives at step 31.
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, idle, 0.0f);
                        gametimer = Game.GameTime + 800;
                        lootingcreator2c1 = 34;
                    }
                    break;
                case 34:
                    CamRotate();
                    // New grab scenes start from the saved phase; then the step goes back to 31.
                    StartCashGrabScenes(trolly);
                    lootingcreator2c1 = 31;
                    break;
                case 40:
                    CamRotate();
                    // Waits for .999, stricter than the .99 that left step 31, so the grab clip
                    // has fully played out.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > .999f)
                    {
                        handlootprop.Delete();
                        // One more MoneyAmmountTrolly is added to take as the grab completes, with
                        // the cash counter sounds.
                        Name.MAIN.take += Name.MAIN.MoneyAmmountTrolly;
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        GameplayCamera.RelativeHeading = 0f;
                        GameplayCamera.RelativePitch = 0f;
                        // Hands the view back to the gameplay camera with a 2500 ms ease, after
                        // its heading and pitch have been zeroed.
                        Function.Call(Hash.RENDER_SCRIPT_CAMS, false, true, 2500, false, false, 0);
                        // The trolley's scene goes back to normal speed, so it finishes at rate 1
                        // whatever the last grab speed was.
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 1f);
                        // syncscene is reused for the exit clip, so step 50 watches the exit's
                        // phase.
                        syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@heists@ornate_bank@grab_cash", "exit", 4f, -15f, 3341, 16, 1148846080, 0);
                        Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene, "bag_exit", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        lootingcreator2c1 = 50;
                    }
                    break;
                case 50:
                    CamRotate();
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > .99f)
                    {
                        TimerBar = false;
                        if (CutsceneCam != null)
                        {
                            CutsceneCam.Delete();
                            CutsceneCam = null;
                        }
                        World.RenderingCamera = null;
                        // The full trolley goes and the emptied one shows in its place.
                        trolly.Delete();
                        trollyreplace2.IsVisible = true;
                        // Clearing the saved phase makes the next trolley's grab start from the
                        // beginning.
                        setanimagaincash1 = 0f;
                        setanimagain2cash1 = 0f;
                        cashspeed = .7f;
                        bagprop6.Delete();
                        AddDuffel();
                        Game.Player.Character.Task.ClearAll();
                        Function.Call((Hash)0x8EEDA153AD141BA4, player, false);
                        // Counted once per finished trolley.
                        Name.MAIN.animsfinishedcheck++;
                        // grabbedtrolly keeps its value, but step 10 ignores it, so any trolley
                        // can be picked next.
                        lootingcreator2c1 = 10;
                    }
                    break;
            }
        }

        /// <summary>
        /// Starts the grab clip on fresh scenes from the phase saved at the last pause (0 for a new
        /// trolley), at the current speed.
        /// </summary>
        private void StartCashGrabScenes(Prop trolly)
        {
            syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
            syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
            Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@heists@ornate_bank@grab_cash", "grab", 4f, -15f, 3341, 16, 1148846080, 0);
            Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene, "bag_grab", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
            // The trolley's cash clip runs on its own scene, syncscene2, with blend values of its
            // own.
            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trolly, syncscene2, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 3.0f, 3.0f, 0, 1000.0f);
            // Both scenes get the same phase and rate, so the hands and the vanishing cash stay in
            // step. The phase is 0 for a new trolley and the saved phase after a pause.
            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene, setanimagaincash1);
            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene2, setanimagaincash1);
            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
        }
    }
}
