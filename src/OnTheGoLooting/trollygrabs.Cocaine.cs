/*
 * Runs a frame-by-frame state machine that takes cocaine from a heist trolly. The state lives in
 * the shared field cocainetrolly, and grabbedtrolly pins the sequence to one cart. The player
 * walks up and presses the context key. The code then spawns a bag, a hidden hand prop and an
 * emptied replacement cart, moves in a script camera, and plays the intro, grab, optional idle
 * pause and exit synchronized scenes. During the grab the player sets the speed by clicking. When
 * the exit ends it adds to Name.MAIN.take, deletes the cart, shows the replacement, restores the
 * duffel and returns to the waiting state.
 */
using GTA;
using GTA.Math;
using GTA.UI;
using GTA.Native;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;

namespace OnTheGoLooting
{
    partial class trollygrabs : Script
    {
        /// <summary>
        /// Advances one step per call. The help text and just-pressed checks only work if it is
        /// called every frame, once for each candidate trolly. text fills the prompt, and
        /// trollyreplacetype names the model used for the emptied cart.
        /// </summary>
        void cocainetrollygrab(Prop trolly, string text, string trollyreplacetype)
        {
			// In the waiting state (10) every trolly passed in may show its marker and prompt. In
			// any other state only the cart stored in grabbedtrolly gets past, so two carts can
			// never drive the shared fields at once.
			if (cocainetrolly != 10 && trolly.Handle != grabbedtrolly.Handle) return;
			// States: 10 wait, 1 spawn the replacement cart, 2 pose it, 20 camera and intro, 30
			// intro wait, 31 grabbing, 32 and 33 paused, 34 resume, 40 exit, 50 cleanup and back
			// to 10.
			switch (cocainetrolly)
			{
				case 10:

                    World.DrawMarker
                    (
                        MarkerType.VerticalCylinder,
                        trolly.Position,
                        new Vector3(0, 0, 0), // direction
                        new Vector3(0, 0, 0), // rot
                        new Vector3(0, 0, 0), // scale
                        Color.FromArgb(0, 0, 225) // rgb
                    );
                    // The prompt appears only within 1 metre of the cart's origin.
                    if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1f)
                    {
                        // Asked for on every frame the player is nearby, so the dictionary is
                        // usually resident before the key press.
                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to take the " + text);
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            // Stored first so the guard at the top of the method locks onto this
                            // cart from the next call.
                            grabbedtrolly = trolly;
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                            // Blocks inside this call, yielding one frame at a time, until the
                            // grab animations are loaded. The pose queries below need them.
                            while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "anim@heists@ornate_bank@grab_cash"))
                            {
                                Wait(0);
                            }
                      
                            // Stops the ped from reacting to world events while the scripted
                            // sequence runs. It is switched back off in state 50.
                            Function.Call(Hash.TASK_SET_BLOCKING_OF_NON_TEMPORARY_EVENTS, player, true);
                            // find the right position and rotation to play the anim at
                            var animPosition = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_POSITION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0.0f, 2);
                            var animRotation = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_ROTATION, "anim@heists@ornate_bank@grab_cash", "intro", trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 0.0f, 2);
                            // and play
                            Function.Call(Hash.TASK_PED_SLIDE_TO_COORD, Game.Player.Character, animPosition.X, animPosition.Y, animPosition.Z, animRotation.Z, 1f);
                            // Gives the slide 1.5 seconds, during which this script does nothing
                            // else.
                            Script.Wait(1500);
                            // Removes the worn duffel so the animated bag prop can stand in for
                            // it. AddDuffel in state 50 puts it back.
                            DelDuffel();
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");

                            Model bagmodel = new Model("hei_p_m_bag_var22_arm_s");
                            bagmodel.Request(250);
                            // If the bag model cannot be used, this step is skipped without a
                            // message.
                            if (bagmodel.IsValid && bagmodel.IsInCdImage)
                            {
                                while (!bagmodel.IsLoaded) Script.Wait(50);
                                bagprop6 = World.CreateProp(bagmodel, Game.Player.Character.Position, false, false);
                                bagprop6.IsPositionFrozen = false;
                                // Either successful load moves on to state 1. If neither model
                                // loads, grabbedtrolly is already set but the state stays 10.
                                cocainetrolly = 1;

                            }
                            Model cokepilemodel = new Model("imp_prop_impexp_coke_pile");
                            // Only a 25 ms request here; the loop below then waits for the model
                            // in 50 ms steps.
                            cokepilemodel.Request(25);
                            if (cokepilemodel.IsValid && cokepilemodel.IsInCdImage)
                            {
                                while (!cokepilemodel.IsLoaded) Script.Wait(50);
                                // The coke pile is created hidden at the player. It is attached to
                                // a bone once grabbing starts and deleted at the exit.
                                handlootprop = World.CreateProp(cokepilemodel, Game.Player.Character.Position, false, false);
                                handlootprop.IsPositionFrozen = false;
                                handlootprop.IsVisible = false;
                                cocainetrolly = 1;
                            }


                        }

                    };
                    break;
				// If the replacement model is invalid, nothing advances, so the load is tried
				// again on every call.
				case 1:
                    Model trollyreplacemodel = new Model(trollyreplacetype);
                    trollyreplacemodel.Request(10000);
                    if (trollyreplacemodel.IsValid && trollyreplacemodel.IsInCdImage)
                    {
                        while (!trollyreplacemodel.IsLoaded) Script.Wait(50);
                        // Placed at the cart's origin with no offset. Only the cart's yaw is
                        // copied, keeping the replacement upright.
                        trollyreplace3 = World.CreatePropNoOffset(trollyreplacemodel, trolly.Position, false);
                        trollyreplace3.Rotation = new Vector3(0, 0, trolly.Rotation.Z);
                        // It is frozen and invisible so it cannot be seen or pushed until the real
                        // cart is deleted in state 50. It is also added to trollyreplacelist.
                        trollyreplace3.IsPositionFrozen = true;
                        trollyreplace3.IsVisible = false;
                        trollyreplacelist.Add(trollyreplace3);
                        cocainetrolly = 2;
                    }
                    break;
				// Poses the hidden replacement at the very end of the cart-emptying clip, phase
				// 0.999, so it already looks empty when shown.
				case 2:
                   trollyreplacescene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trollyreplace3.Position.X, trollyreplace3.Position.Y, trollyreplace3.Position.Z, trollyreplace3.Rotation.X, trollyreplace3.Rotation.Y, trollyreplace3.Rotation.Z, 2);
                   Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trollyreplace3, trollyreplacescene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                   Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, trollyreplacescene, 0.999f);
                   cocainetrolly = 20;
				break;
				case 20:

                    // The camera orbits position50, a point 0.1 units in front of the player.
                    // moverot is the camera position found from _radius and the two angles by
                    // polar3DToWorld3D.
                    Vector3 position50 = Game.Player.Character.GetOffsetPosition(new Vector3(0f, 0.1f, 0f));
                    Vector3 rotation50 = Game.Player.Character.GetOffsetPosition(new Vector3(0.70f, 1.9f, 0.20f));

                   
                    Vector3 moverot = polar3DToWorld3D(position50, _radius, _polarAngleDeg, _azimuthAngleDeg);
                    // spawn the cutscene cam
                    while (CutsceneCam == null)
                    {
                        CutsceneCam = World.CreateCamera(moverot, new Vector3(0f, 0f, 0f), 50.0f);
                        Wait(0);
                    }

                  

                    CamRotate();
                    // The field now points at whatever camera is rendering after CamRotate.
                    CutsceneCam = World.RenderingCamera;

                    // load and play the anim
                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                    // Two scenes at the cart's transform. syncscene drives the player's intro and
                    // syncscene2 drives the bag, so each can be read or controlled separately.
                    syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@heists@ornate_bank@grab_cash", "intro", 4f, -15f, 3341, 16, 1148846080, 0);
                    Function.Call(Hash.NETWORK_START_SYNCHRONISED_SCENE, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    // Each bag intro variant name is played in turn on the same bag and scene.
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro_female", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro_suit", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_intro_suit_female", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_inro_armour", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_inro_no_armour_female", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);


                    Function.Call(Hash.NETWORK_START_SYNCHRONISED_SCENE, Game.Player.Character);

                    cocainetrolly = 30;
                    break;
				// The while loop below blocks in this call until the player's intro clip reports
				// finished, waiting one frame per pass.
				case 30:
                

                    while (
                   !Function.Call<bool>(Hash.HAS_ENTITY_ANIM_FINISHED, Game.Player.Character, "anim@heists@ornate_bank@grab_cash", "intro", 3))
                    {
                        // Interp states 0 to 2 are handled alike. They keep the orbit going, keep
                        // the gameplay camera's relative heading matched to the cutscene camera's
                        // yaw, and start script-camera rendering with a 2000 ms ease if it isn't
                        // already drawing.
                        if (Function.Call<int>(Hash.CAM_GET_ACTIVE_CAM_INTERP_STATE) == 0 || Function.Call<int>(Hash.CAM_GET_ACTIVE_CAM_INTERP_STATE) == 1 || Function.Call<int>(Hash.CAM_GET_ACTIVE_CAM_INTERP_STATE) == 2)
                        {
                            CamRotate();
                            GameplayCamera.RelativeHeading = CutsceneCam.Rotation.Z - Game.Player.Character.Heading;
                            if (!Function.Call<bool>(Hash.IS_CAM_RENDERING, CutsceneCam))
                            {
                                Function.Call(Hash.RENDER_SCRIPT_CAMS, true, true, 2000, false, false, false);
                            }
                        }
                        // Interp state 4 drops the rendering camera.
                        if (Function.Call<int>(Hash.CAM_GET_ACTIVE_CAM_INTERP_STATE) == 4)
                        {
                            World.RenderingCamera = null;
                        }
                        Wait(0);
                    }

                    CamRotate();


					// Grabbing starts only once the intro scene is near its end (phase above 0.99)
					// and the player is within 1.5 m. Until then this state repeats, and the
					// blocking loop above returns at once.
					if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > 0.99f)
					{
                        World.DrawMarker
                        (
                             MarkerType.VerticalCylinder,
                             trolly.Position,
                             new Vector3(0, 0, 0), // direction
                             new Vector3(0, 0, 0), // rot
                             new Vector3(0, 0, 0), // scale
                             Color.FromArgb(0, 0, 225) // rgb
                         );
                        if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.5f)
                        {
                            TimerBar3 = true;
                            // The hidden coke pile is tied to the player's bone 60309 with zero
                            // offset and rotation, so it follows the hand through the grab.
                            Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, handlootprop, Game.Player.Character, Function.Call<int>(Hash.GET_PED_BONE_INDEX, Game.Player.Character, 60309), 0f, 0f, 0f, 0f, 0f, 0f, false, false, false, false, 0, true);
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");

                            // From here the roles swap. syncscene2 carries the player and the bag,
                            // and syncscene carries the real cart's emptying clip.
                            syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                            syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);

                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene2, "anim@heists@ornate_bank@grab_cash", "grab", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, Game.Player.Character, "anim@heists@ornate_bank@grab_cash", "grab", 2.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, trolly, syncscene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 2.0f);
                            Function.Call(Hash.NETWORK_START_SYNCHRONISED_SCENE, Game.Player.Character);

                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab_suit", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab_suit_female", "anim@heists@ornate_bank@grab_cash", 1.0f, -1.0f, 0, 1148846080);

                            // The cart clip plays on syncscene with blend values of 3 and flag
                            // 1000, unlike the 1148846080 used for the bag clips.
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trolly, syncscene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 3d, 3d, 0, 1000f);



                            // 0.3 is below the 0.5 floor kept in state 31. The first pass there
                            // clamps it to 0.5 and pushes that rate to both scenes.
                            cashspeed = 0.3f;
							cocainetrolly = 31;
						}


					}

				break;
				// Runs the grab with player-driven speed. The input block only runs within 1.5 m
				// of the cart, but the scenes keep playing at their last rate when the player is
				// farther away.
				case 31:
                    CamRotate();
                    World.DrawMarker
                       (
                            MarkerType.VerticalCylinder,
                            trolly.Position,
                            new Vector3(0, 0, 0), // direction
                            new Vector3(0, 0, 0), // rot
                            new Vector3(0, 0, 0), // scale
                            Color.FromArgb(0, 0, 225) // rgb
                        );

                    if (Game.Player.Character.Position.DistanceTo(trolly.Position) < 1.5f)
                    {
                       
                            DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ To Grab Faster, Stop Clicking ~INPUT_ATTACK~ To Grab Slower ");
                            if (Game.IsControlJustPressed(GTA.Control.Attack))
                            {
                                // A click raises the rate by 0.1 and delays the next slowdown by
                                // 800 ms.
                                gametimer = Game.GameTime + 800;
                                cashspeed += 0.1f;
                                // syncscene2 carries the player and bag and syncscene carries the cart.
                                // Each speed change goes to both, so the cart empties at the
                                // player's pace.
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            }
                            // With the button up, the rate drops by 0.1 once the timer passes,
                            // then every 400 ms. Example: three clicks from 0.5 give 0.8, then 0.7
                            // after 800 ms, then 0.6 and 0.5 at 400 ms steps.
                            if (!(Game.IsControlPressed(GTA.Control.Attack)))
                            {
                                if (Game.GameTime > gametimer)
                                {
                                    cashspeed += -0.1f;
                                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                                    gametimer = Game.GameTime + 400;
                                }
                            }
                            // Keeps the rate between 0.5 and 1.4 and re-sends it to both scenes
                            // when it is clamped.
                            if (cashspeed > 1.4f)
                            {
                                cashspeed = 1.4f;
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            }
                            // Because the clamp assigns exactly 0.5, the equality test below holds
                            // after a clamp even if repeated ±0.1 steps left float rounding error.
                            if (cashspeed <= 0.5f)
                            {
                                cashspeed = 0.5f;
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            }
                            // A pause happens only when the player has slowed to the floor speed
                            // and the clip's RELEASE_CASH_DESTROY event fires. The phase is saved
                            // so state 34 can resume there.
                            if (cashspeed == 0.5f && Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, (int)Function.Call<Hash>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY")))
                            {
                             setanimagaindiamond1 = Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2);
                             // A rate of 0 freezes both scenes in place.
                             Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0f);
                             Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0f);
                             
                               
                                cocainetrolly = 32;
                            }

                            // When the grab scene nears its end (phase above 0.99) the exit is
                            // prepared. This is checked after the pause test, so it wins if both
                            // happen on the same pass.
                            if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2) > 0.99f)
							{
                                cocainetrolly = 40;


                            }
                       


                    }
					break;
				// Plays the idle loop for player and bag on a new scene called idle. The frozen
				// grab scenes stay where they stopped.
				case 32:
                    CamRotate();
                    idle = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, idle, "anim@heists@ornate_bank@grab_cash", "grab_idle", 4f, -15f, 3341, 16, 1148846080, 0);
                    Function.Call(Hash.NETWORK_START_SYNCHRONISED_SCENE, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, idle, "bag_grab_idle", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    cocainetrolly = 33;
                break;
                case 33:
                    CamRotate();
                    // Loops the idle by rewinding to phase 0 when it nears its end.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, idle) > 0.99f)
					{

                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, idle, 0f);


                    }

                    DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ to start grabbing again.");

                    // A click restarts at the floor speed with an 800 ms grace period before
                    // decay, and freezes the idle scene.
                    if (Game.IsControlJustPressed(GTA.Control.Attack))
                    {
                        cashspeed = 0.5f;
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, idle, 0f);
                        gametimer = Game.GameTime + 800;
                        cocainetrolly = 34;
                    }

                break;
                // Rebuilds both grab scenes and jumps them to the saved phase before giving them a
                // rate. Otherwise the player and cart would replay from the start of the grab.
                case 34:
                    CamRotate();
                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                    syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene2, "anim@heists@ornate_bank@grab_cash", "grab", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                    Function.Call(Hash.NETWORK_START_SYNCHRONISED_SCENE, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_grab", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, trolly, syncscene, "cart_cash_dissapear", "anim@heists@ornate_bank@grab_cash", 3d, 3d, 0, 1000f);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene2, setanimagaindiamond1);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene, setanimagaindiamond1);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                    cocainetrolly = 31;
                break;
                case 40:
                    CamRotate();
                    // Waits for phase above 0.999 on the player and bag scene before paying out.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2) > 0.999f)
					{
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        // The take goes up by CocaineAmmountTrolly once per cart, because the
                        // state leaves 40 in the same pass.
                        Name.MAIN.take += Name.MAIN.CocaineAmmountTrolly;
                        // Both values are zeroed, leaving the gameplay camera behind the player
                        // with a level pitch.
                        GameplayCamera.RelativeHeading = Game.Player.Character.Heading - Game.Player.Character.Heading;
                        GameplayCamera.RelativePitch = 0;
                        handlootprop.Delete();
                        // Ends script-camera rendering with a 2500 ms ease back to the gameplay
                        // camera.
                        Function.Call(Hash.RENDER_SCRIPT_CAMS, false, true, 2500, false, false, 0);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0f);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 1f);

                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
                        // New scenes for the exit. syncscene2 again drives the player and bag,
                        // which state 50 watches.
                        syncscene2 = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        syncscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, trolly.Position.X, trolly.Position.Y, trolly.Position.Z, trolly.Rotation.X, trolly.Rotation.Y, trolly.Rotation.Z, 2);
                        Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene2, "anim@heists@ornate_bank@grab_cash", "exit", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                        Function.Call(Hash.NETWORK_START_SYNCHRONISED_SCENE, Game.Player.Character);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_female", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_no_armour", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_no_armour_female", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_suit", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "bag_exit_suit_female", "anim@heists@ornate_bank@grab_cash", 1f, -1f, 0, 1148846080);

                        cocainetrolly = 50;

                    }
					break;
                // Cleanup runs once the exit scene passes phase 0.99. It reverses the setup:
                // camera, real cart, bag and hand prop go, and the duffel, event handling and
                // speed return to their starting values.
                case 50:
                    CamRotate();
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2) > 0.99f)
                    {
                        TimerBar3 = false;
                        if (CutsceneCam != null)
                        {
                            CutsceneCam.Delete();
                            CutsceneCam = null;
                        }
                        World.RenderingCamera = null;
                        // The real cart is frozen, released and deleted, then the hidden emptied
                        // replacement from state 1 is shown in its place.
                        trolly.IsPositionFrozen = true;

                        trolly.MarkAsNoLongerNeeded();
                        trolly.Delete();
                        trollyreplace3.IsVisible = true;
                        setanimagaindiamond1 = 0f;
                        setanimagain2diamond1 = 0f;
                        bagprop6.Delete();
                        AddDuffel();
                        cashspeed = 0.5f;
                        handlootprop.Delete();
                        Game.Player.Character.Task.ClearAll();
                        Function.Call(Hash.TASK_SET_BLOCKING_OF_NON_TEMPORARY_EVENTS, player, false);
                        // animsfinishedcheck counts finished carts. Returning to 10 lets any
                        // trolly show its prompt again.
                        Name.MAIN.animsfinishedcheck++;
                        cocainetrolly = 10;
                    }
                break;


            }
        }

        
    }
}
