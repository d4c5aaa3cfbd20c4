/*
 * Runs the whole diamond-trolly grab as a state machine held in lootingcreator3d1. Each call does
 * the work of one state and usually moves to the next: 10 prompts at any trolly and spawns the
 * props, 1 and 2 prepare a hidden replacement trolly, 20 and 30 set up the camera and intro clip,
 * 31 to 34 run the player-paced grab with pause and resume, 40 plays the exit and pays out, and 50
 * cleans up and returns to 10. The states share fields: grabbedtrolly, bagprop6, handlootprop,
 * trollyreplace3, the scene ids syncscene, syncscene2 and idle, cashspeed, gametimer and
 * CutsceneCam. Several states block inside Script.Wait loops until a model, a clip or a scene is
 * ready.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GTA;
using GTA.Math;
using GTA.Native;
using System.Windows.Forms;
using System.Drawing;

namespace OnTheGoLooting

{
    partial class trollygrabs : Script
    {

        private void diamondtrollygrab(Prop trolly, string text, string trollyreplacetype)
        {
            // In state 10 every trolly passed in gets its marker and prompt. In any other state
            // only the trolly stored in grabbedtrolly gets past this line, so a second trolly
            // passed during a grab returns at once.
            if (lootingcreator3d1 != 10 && trolly.Handle != grabbedtrolly.Handle) return;
            switch (lootingcreator3d1)
            {
                    //Turns off trollies and spawns in the bag and cash
                case 10:
                    World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new GTA.Math.Vector3(0, 0, 0), new GTA.Math.Vector3(0f, 0f, 0f), new GTA.Math.Vector3(0f, 0f, 0f), System.Drawing.Color.FromArgb(0, 0, 225));
                    // The prompt and the key check happen only within 1 metre of the trolly.
                    // Farther away, only the marker is drawn and the state stays 10.
                    if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.000f)
                    {
                        // The dictionary is requested each call while the player is in range, so
                        // it may already be loaded when the key is pressed.
                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to take the " + text);
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            // Locks this trolly as the target. The guard at the top uses it once
                            // the state leaves 10.
                            grabbedtrolly = trolly;
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                            // Blocks the script until the dictionary has loaded. The offset
                            // queries below read the intro clip from it.
                            while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "anim@heists@ornate_bank@grab_cash"))
                                Script.Wait(0);
                            // Paired with the same call with false in state 50, which undoes it
                            // after the grab.
                            Function.Call((Hash)0x8EEDA153AD141BA4, player, true);

                            // The intro clip's starting position and rotation, worked out from the
                            // trolly's placement. The player slides there and turns to rota1.Z, so
                            // the intro in state 20 starts where the clip expects.
                            var scenePosition1diamond = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_POSITION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0f, 2);
                            var rota1 = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_ROTATION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0f, 2);
                            Function.Call(Hash.TASK_PED_SLIDE_TO_COORD, Game.Player.Character, scenePosition1diamond.X, scenePosition1diamond.Y, scenePosition1diamond.Z, rota1.Z, 1.0f);
                            // A fixed 1.5 second blocking wait gives the slide time to finish
                            // before the props appear.
                            Script.Wait(1500);
                            // Paired with AddDuffel in state 50, which runs after the scene bag is
                            // deleted.
                            DelDuffel();
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                            var bagmodel = new Model("hei_p_m_bag_var22_arm_s");
                            // The request uses a 250 ms timeout. If the model is not valid or not
                            // in the image, no bag is created here.
                            bagmodel.Request(250);
                            if (bagmodel.IsValid && bagmodel.IsInCdImage)
                            {
                                while (!bagmodel.IsLoaded) Script.Wait(50);
                                // The bag spawns at the player. It takes its place in the scene
                                // when state 20 plays the bag clips on it.
                                bagprop6 = World.CreateProp(bagmodel, Game.Player.Character.Position, false, false);
                                bagprop6.IsPositionFrozen = false;
                                lootingcreator3d1 = 1;
                            }

                            // The diamond box also moves the state to 1 if it spawns, even when
                            // the bag branch above was skipped.
                            var diamondboxmodel = new Model("ch_prop_vault_dimaondbox_01a");
                            diamondboxmodel.Request(25);
                            if (diamondboxmodel.IsValid && diamondboxmodel.IsInCdImage)
                            {
                                while (!diamondboxmodel.IsLoaded) Script.Wait(50);
                                handlootprop = World.CreateProp(diamondboxmodel, Game.Player.Character.Position, false, false);
                                handlootprop.IsPositionFrozen = false;
                                // The box stays hidden. State 30 attaches it to the player's bone
                                // 60309, and it is deleted when the grab ends.
                                handlootprop.IsVisible = false;
                                lootingcreator3d1 = 1;
                            }

                        }
                    }
                    break;

                    //Creates a trolly with the scene added
                case 1:
                    // The replacement model comes from the caller. If it is not valid, the state
                    // stays 1 and is tried again on the next call.
                    var trollyreplacemodel = new Model(trollyreplacetype);
                    trollyreplacemodel.Request(10000);
                    if (trollyreplacemodel.IsValid && trollyreplacemodel.IsInCdImage)
                    {
                        while (!trollyreplacemodel.IsLoaded) Script.Wait(50);
                        // The replacement sits exactly at the original trolly, with only its Z
                        // rotation copied. It is frozen and hidden until state 50 deletes the
                        // original and shows this one in its place.
                        trollyreplace3 = World.CreatePropNoOffset(trollyreplacemodel, trolly.Position, false);
                        trollyreplace3.Rotation = new Vector3(0, 0, trolly.Rotation.Z);
                        trollyreplace3.IsPositionFrozen = true;
                        trollyreplace3.IsVisible = false;
                        trollyreplacelist.Add(trollyreplace3);

                        lootingcreator3d1 = 2;
                    }
                    break;

                //Grabs the diamonds
                case 2:

                    // The scene is anchored on the replacement trolly. Its clip is set to phase
                    // 0.999, so the hidden trolly already holds the clip's end pose when it is
                    // revealed.
                    trollyreplacescene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trollyreplace3.Position.X, trollyreplace3.Position.Y, trollyreplace3.Position.Z, trollyreplace3.Rotation.X, trollyreplace3.Rotation.Y, trollyreplace3.Rotation.Z, 2);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trollyreplace3, trollyreplacescene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080); //cart_cash_dissapear
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, trollyreplacescene, 0.999f);
                    // This state runs once and goes straight on to the camera setup.
                    lootingcreator3d1 = 20; // go to 20 from 2
                    break;

                //Does the scene for the diamonds, much longer time
                case 20:

                    //Gets the pos for both char and trolly and uses that for the cam things
                    var pos22 = Game.Player.Character.GetOffsetPosition(new Vector3(0, 0.1f, 0));
                    var pos33 = Game.Player.Character.GetOffsetPosition(new Vector3(0.7f, 1.9f, 0.2f));

                    // The camera point comes from polar3DToWorld3D around pos22, which is 0.1 in
                    // front of the player, using the fields _radius, _polarAngleDeg and
                    // _azimuthAngleDeg.
                    var myVector2 = polar3DToWorld3D(pos22, _radius, _polarAngleDeg, _azimuthAngleDeg);

                    // Creation is retried one frame at a time until it returns a camera, so this
                    // loop blocks while it fails.
                    while (CutsceneCam == null)
                    {
                        CutsceneCam = World.CreateCamera(new Vector3(myVector2.X, myVector2.Y, myVector2.Z), new Vector3(0, 0, 0), 50.0f);
                        Script.Wait(0);
                    }

                    CamRotate();
                    CutsceneCam = World.RenderingCamera;

                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                    // Two scenes are anchored on the trolly. syncscene drives the player's intro and
                    // syncscene2 drives the bag clips.
                    syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    // Both scenes are anchored on the trolly with the same position and rotation,
                    // so the player and bag clips line up with it.
                    syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    // The player's intro clip plays on syncscene. State 30 waits for both this
                    // clip and this scene's phase.
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@heists@ornate_bank@grab_cash", "intro", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);

                    // The bag prop is given each bag intro variant in turn, all on syncscene2.
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro_suit", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro_suit_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_inro_armour", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_inro_no_armour_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);

                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);

                    // State 20 runs once. State 30 then waits for the intro to end.
                    lootingcreator3d1 = 30;
                    break;

                case 30:
                    // Blocks frame by frame until the player's intro clip has finished. Meanwhile
                    // the script camera is kept for follow view modes 0 to 2, and in mode 4 the
                    // rendering camera is cleared, so that mode keeps the player's own view.
                    while (!Function.Call<bool>(Hash.HAS_ENTITY_ANIM_FINISHED, Game.Player.Character, "anim@heists@ornate_bank@grab_cash", "intro", 3))
                    {
                        if (Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 0 || Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 1 || Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 2)
                        {
                            CamRotate();
                            // Points the gameplay camera the way the cutscene camera faces,
                            // measured from the player's heading.
                            GameplayCamera.RelativeHeading = CutsceneCam.Rotation.Z - Game.Player.Character.Heading;
                            if (!Function.Call<bool>(Hash.IS_CAM_RENDERING, CutsceneCam))
                            {
                                // Rendering is switched on with a 2000 ms blend, and only while
                                // the camera is not already rendering, so the blend is not
                                // restarted every frame.
                                Function.Call(Hash.RENDER_SCRIPT_CAMS, true, true, 2000, false, false, false);
                            }
                        }
                        if (Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == 4)
                        {
                            World.RenderingCamera = null;
                        }
                        Script.Wait(0);
                    }

                    //Have to wait or something i think the while loop ^ doesn't get it 
                    CamRotate();

                    //Once the above finishes (anim played the whole way) move below to spawn bag and cash when inside the trolly and proper prompt
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > 0.99f)
                    {
                        World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new GTA.Math.Vector3(0, 0, 0), new GTA.Math.Vector3(0f, 0f, 0f), new GTA.Math.Vector3(0f, 0f, 0f), System.Drawing.Color.FromArgb(0, 0, 225));
                        // The grab starts only within 1.5 metres. If the player has moved away,
                        // the state stays 30.
                        if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.500f)
                        {
                            // Set when the grab starts and cleared again in state 50.
                            TimerBar3 = true;

                            // The hidden diamond box is attached with a zero offset and rotation
                            // to the player's bone 60309.
                            Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, handlootprop, Game.Player.Character, Function.Call<int>(Hash.GET_PED_BONE_INDEX, Game.Player.Character, 60309), 0f, 0f, 0f, 0f, 0f, 0f, false, false, false, false, 0, true);
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                            // New scenes replace the intro ones. syncscene2 carries the player's
                            // grab clip and the bag, and syncscene carries the original trolly's
                            // clip.
                            syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                            syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                            // The rates use cashspeed as it stands on entry. State 50 resets it to
                            // 0.5 after each grab.
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene2, "anim@heists@ornate_bank@grab_cash", "grab", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, Game.Player.Character, "anim@heists@ornate_bank@grab_cash", "grab", 2.0f);

                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, trolly, syncscene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 2.0f);

                            Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);

                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);

                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab_suit", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab_suit_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);

                            // The trolly's clip is played on the original trolly on syncscene, so
                            // it advances at the same rate as the grab.
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trolly, syncscene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 3.0, 3.0, 0, 1000.0f);

                            // Set after the rates above are applied. On the first pass of state 31
                            // this 0.3 falls to the floor check and becomes 0.5.
                            cashspeed = 0.3f;
                            lootingcreator3d1 = 31;
                        }
                    }
                    break;

                //Second stage of the diamonds animation
                case 31:
                    // Every state from here to 50 calls CamRotate on each pass.
                    CamRotate();

                    World.DrawMarker(MarkerType.VerticalCylinder, trolly.Position, new GTA.Math.Vector3(0, 0, 0), new GTA.Math.Vector3(0f, 0f, 0f), new GTA.Math.Vector3(0f, 0f, 0f), System.Drawing.Color.FromArgb(0, 0, 225));
                    if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.500f)
                    {
                        // While the player stays within 1.5 metres, the grab speed is handled
                        // below. Outside that range nothing changes, the scenes keep their last
                        // rate, and the state stays 31.
                        DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ To Grab Faster, Stop Clicking ~INPUT_ATTACK~ To Grab Slower ");

                        if (Game.IsControlJustPressed(GTA.Control.Attack))
                        {
                            // Each click raises the rate by 0.1 and holds off the slow-down for
                            // 800 ms.
                            gametimer = Game.GameTime + 800;

                            cashspeed += 0.1f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);

                        }

                        // With the button released and the timer passed, the rate drops by 0.1,
                        // and the next drop follows 400 ms later. Example: at 1.0, after the last
                        // click's 800 ms the rate goes to 0.9, then steps down every 400 ms toward
                        // the floor.
                        if (!Game.IsControlPressed(GTA.Control.Attack))
                        {
                            // Because gametimer is reset each step, the rate falls by at most 0.1
                            // per 400 ms.
                            if (Game.GameTime > gametimer)
                            {
                                cashspeed -= 0.1f;

                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                                gametimer = Game.GameTime + 400;
                            }
                        }
                        // The rate is kept between 0.5 and 1.4. Clamped values are pushed to both
                        // scenes again so they stay in step.
                        if (cashspeed > 1.4f)
                        {
                            cashspeed = 1.4f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                        }
                        // This uses <= rather than ==, because repeated float steps of 0.1 can
                        // land a little off 0.5. Any value at or under the floor is snapped to
                        // exactly 0.5.
                        if (cashspeed <= 0.5f)
                        {
                            cashspeed = 0.5f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                        }

                        // The equality test holds because the clamp above assigns exactly 0.5f.
                        // The grab only pauses when the speed has sunk to its floor and the grab
                        // clip fires RELEASE_CASH_DESTROY. The phase of syncscene2 is saved so case
                        // 34 can resume from the same point.
                        if (cashspeed == 0.5f && Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<Hash>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY")))
                        {
                            setanimagaindiamond1 = Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0f);
                            // The next state builds a looping idle clip while both grab scenes are
                            // frozen at rate 0.
                            lootingcreator3d1 = 32;
                        }

                        // syncscene2 carries the player and bag and syncscene carries the trolly. Both
                        // get the same rate, so only syncscene2's phase is checked for the end of the
                        // grab.
                        if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2) > 0.99f)
                        {
                            // Reaching 40 leaves the rate control, and the scenes run on at
                            // whatever rate they last had.
                            lootingcreator3d1 = 40;
                        }

                    }
                    break;

                    //Waits for the player to click, starts from the start of the second stage of the animation
                case 32:
                    CamRotate();

                    // A third scene, idle, holds the player and bag in a waiting pose while the
                    // grab scenes are stopped at their saved phase.
                    idle = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, idle, "anim@heists@ornate_bank@grab_cash", "grab_idle", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, idle, "bag_grab_idle", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);


                    // State 32 runs once. State 33 then waits for the click.
                    lootingcreator3d1 = 33;
                    break;
                case 33:
                    CamRotate();

                    // The idle clip is looped by hand: near its end its phase is set back to 0.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, idle) > 0.99f)
                    {
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, idle, 0f);
                    }
                    DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ to start grabbing again.");
                    if (Game.IsControlJustPressed(GTA.Control.Attack))
                    {
                        // Resuming starts again from the 0.5 floor, and the idle scene is stopped.
                        cashspeed = 0.5f;
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, idle, 0f);
                        // The 800 ms hold stops the slow-down in state 31 from firing right after
                        // resuming.
                        gametimer = Game.GameTime + 800;
                        lootingcreator3d1 = 34;

                    }
                    break;
                case 34:
                    CamRotate();

                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                    // Fresh scenes rebuild the player's grab, the bag and the trolly clip. Setting
                    // both phases to the value saved in state 31 makes the grab carry on from the
                    // pause point. Example: if it paused at 0.42, both scenes restart at 0.42
                    // instead of 0.
                    syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene2, "anim@heists@ornate_bank@grab_cash", "grab", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trolly, syncscene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 3.0, 3.0, 0, 1000.0f);

                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene2, setanimagaindiamond1);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene, setanimagaindiamond1);

                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);

                    // Back to 31, where the rate control, pause check and end check run again.
                    lootingcreator3d1 = 31;
                    break;

                    //Finishes off the interactions, objects dissapearing etc
                case 40:
                    CamRotate();
                    // This waits for a phase past 0.999, stricter than the 0.99 that led here, so
                    // state 40 idles until syncscene2 is almost at its end.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2) > 0.999f)
                    {
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        // The payout adds a fixed 95600 to take on Name.MAIN, once per completed
                        // grab.
                        Name.MAIN.take += 95600;
                        GameplayCamera.RelativeHeading = Game.Player.Character.Heading - Game.Player.Character.Heading;
                        GameplayCamera.RelativePitch = 0;

                        handlootprop.Delete();


                        // Script cameras are switched off with a 2500 ms blend back to gameplay.
                        Function.Call(Hash.RENDER_SCRIPT_CAMS, false, true, 2500, false, false, 0);
                        // These rates apply to the grab scenes just before their ids are replaced
                        // below.
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 1.0f);

                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                        // New scenes for the exit clip. The player and bag move on syncscene2, whose
                        // phase case 50 watches.
                        syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        // The player's exit clip plays on the new syncscene2. The bag gets each
                        // exit variant on the same scene.
                        Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene2, "anim@heists@ornate_bank@grab_cash", "exit", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                        Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);

                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_no_armour", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_no_armour_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_suit", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_suit_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);

                        // State 50 waits for this exit scene to finish.
                        lootingcreator3d1 = 50;
                    }
                    break;

                case 50:
                    CamRotate();
                    // Cleanup runs only once the exit scene's phase is past 0.99. Until then the
                    // state stays 50.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2) > 0.99f)
                    {
                        TimerBar3 = false;

                        // The null check lets the camera be deleted once, and clearing the field
                        // lets state 20 create a new one next time.
                        if (CutsceneCam != null)
                        {
                            CutsceneCam.Delete();
                            CutsceneCam = null;
                        }
                        World.RenderingCamera = null;
                        // The original trolly is frozen, released and deleted, and the hidden
                        // replacement from state 1 is shown where it stood, already holding its
                        // end pose.
                        trolly.IsPositionFrozen = true;
                        trolly.MarkAsNoLongerNeeded();
                        trolly.Delete();
                        trollyreplace3.IsVisible = true;

                        // The saved pause phase is cleared so the next grab holds no value from
                        // this one.
                        setanimagaindiamond1 = 0;
                        setanimagain2diamond1 = 0;

                        // The scene bag is deleted before AddDuffel runs, pairing with DelDuffel
                        // in state 10.
                        bagprop6.Delete();
                        AddDuffel();

                        // The rate is reset so the next grab's first rate settings use 0.5.
                        cashspeed = 0.5f;
                        handlootprop.Delete();

                        // ClearAll ends any scene task still on the player before control returns.
                        Game.Player.Character.Task.ClearAll();
                        Function.Call((Hash)0x8EEDA153AD141BA4, player, false);

                        // The counter goes up once per finished grab.
                        Name.MAIN.animsfinishedcheck++;
                        // Back in state 10, the guard again lets any trolly show its marker and
                        // prompt.
                        lootingcreator3d1 = 10; // Restart
                    }
                    break;
                    
            }
        }
    }
}
