/*
 * Runs a per-tick loot grab on cash, weed and cocaine stack props near the player, and adds a
 * stack's value to Name.MAIN.take each time the looted prop in the player's hand reaches the bag.
 * While indexint is 0, OnTick scans a 1.5 m radius for the three stack models and calls stackgrab
 * on each match. stackgrab is a state machine kept in gtgrabint5: it spawns a bag and a hand prop,
 * then plays enter, grab, an optional idle and exit scenes anchored at the stack. During the grab
 * clip it arms TimerBar and whichCashGrabAdd, and the flag blocks at the top of OnTick then count
 * one add per approach of the hand prop to the bag. When the exit scene ends, the props and the
 * stack are deleted, AddDuffel resets the player's component, two completion counters rise and the
 * state returns to 0.
 */
using System;
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
namespace OnTheGoLooting
{
    internal class allgrabs : Script
    {
        /// <summary>
        /// OnTick scans for stacks only while this is 0; at its starting value of -10, as at any
        /// other value, its switch does nothing. It is public and static, so code outside this
        /// class can set it.
        /// </summary>
        public static int indexint = -10;
        /// <summary>
        /// Each of these holds the last prop of its model that the scan handed to stackgrab; the
        /// grab itself works on the stack argument and on grabbedstack.
        /// </summary>
        Prop cashprop;
        Prop weedprop;
        Prop cokeprop;
        Prop goldprop;
        /// <summary>
        /// The stack whose prompt was taken; only it advances a running grab.
        /// </summary>
        Prop grabbedstack;
        /// <summary>
        /// The bag prop is created when a grab starts and deleted in state 50; the add checks in
        /// OnTick measure the hand prop's distance to it.
        /// </summary>
        private Prop bagprop6;
        /// <summary>
        /// A hidden prop with no collision, created together with the bag; state 30 attaches it to
        /// the player, and its distance to bagprop6 drives the adds in OnTick.
        /// </summary>
        private Prop handlootprop;
        /// <summary>
        /// These scene handles are recreated in states 10, 30, 34 and 40, so each new scene simply
        /// overwrites the previous handle.
        /// </summary>
        int syncscene;
        int syncscene2;
        /// <summary>
        /// A looped idle scene started in state 32 while the grab is paused.
        /// </summary>
        int idlescene;
        /// <summary>
        /// This is the phase of syncscene saved in state 32 and restored on both new scenes in
        /// state 34, so a resumed grab continues where it stopped.
        /// </summary>
        float setanimphaseagain;
        float setanimphaseagain2;
        Camera animcam4test;
        Camera animcam3test;
        private Camera cam11;
        private Camera cam22;
        public static float _orbitAngle;

        bool indexbool = true;
        /// <summary>
        /// It goes up by one each time a grab finishes in state 50.
        /// </summary>
        public static int AnimsFinishInt = 0;
        /// <summary>
        /// It is set together with TimerBarInt = 10 in state 30 and cleared in state 40; while it
        /// is true, OnTick re-arms the add whenever the hand prop is away from the bag.
        /// </summary>
        bool TimerBar = false;
        bool TimerBar2 = false;
        bool TimerBar3 = false;
        bool TimerBar4 = false;
        bool LeSecondBool2 = false;
        /// <summary>
        /// This flag arms the single add in OnTick: LeSecondInt 0 waits for the hand prop to reach
        /// the bag, and 10 means the add for this approach is done.
        /// </summary>
        bool LeSecondBool = false;
        bool LeSecondBool3 = false;
        bool LeSecondBool4 = false;
        int LeSecondInt = 0;
        int LeSecondInt2 = 0;
        int LeSecondInt3 = 0;
        int LeSecondInt4 = 0;
        int TimerBarInt = 0;
        int TimerBarInt2 = 0;
        int TimerBarInt3 = 0;
        int TimerBarInt4 = 0;
        int weedint = 0;
        int cokeint = 0;
        int goldint = 0;
        /// <summary>
        /// This holds the state of stackgrab: 0 prompt, 10 enter, 30 wait for enter and start the
        /// grab, 31 grab with speed control, 32 to 34 pause and resume, 40 exit, 50 cleanup. One
        /// field serves every stack, so at most one grab runs at a time.
        /// </summary>
        int gtgrabint5 = 0;
        int takeint = 0;
        int take100int = 0;
        int totaltake = 0;

        /// <summary>
        /// This is a game time in milliseconds; state 31 won't lower cashspeed before it. Each
        /// click pushes it 400 ms ahead, and state 33 pushes it 800 ms ahead.
        /// </summary>
        int gametimer = 0;
        /// <summary>
        /// This rate is given to the grab scenes; state 31 keeps it between 0.5 and 1.2 in steps of
        /// 0.1.
        /// </summary>
        float cashspeed = 0.5f;
        /// <summary>
        /// This is the current player character, read anew on each use.
        /// </summary>
        Ped player => Game.Player.Character;
        Camera CutsceneCam;

        /// <summary>
        /// Copied from takebarInt in state 30: 0 adds MoneyAmmountStack, 1 WeedAmmountStack and 2
        /// CocaineStackAmmount. Any other value adds nothing but still plays the sounds and ends
        /// the add.
        /// </summary>
        int whichCashGrabAdd = 0;
        public static float _polarAngleDeg = 0f;
        public static float _azimuthAngleDeg = 90f;
        public static float _radius = 1.4f;

        public allgrabs()
        {
            // The Script base raises Tick on every script tick, so all of the work below happens
            // inside OnTick.
            Tick += OnTick;
        }

        /// <summary>
        /// The add blocks run before the scan, so a flag that stackgrab changes during this tick's
        /// scan takes effect on the next tick.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {

            #region Sixth Cash Grab

            if (LeSecondBool)
            {
                switch (LeSecondInt)
                {
                    case 0:
                        // Runs once per approach: when the hand prop comes closer than 0.33 m to
                        // the bag, the stack value is added and the state moves to 10. It stays
                        // there until the TimerBar block sets LeSecondInt back to 0.
                        if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                        {
                            if (whichCashGrabAdd == 0)
                            {
                                Name.MAIN.take += Name.MAIN.MoneyAmmountStack;
                            }
                            if (whichCashGrabAdd == 1)
                            {
                                Name.MAIN.take += Name.MAIN.WeedAmmountStack;
                            }
                            if (whichCashGrabAdd == 2)
                            {
                                Name.MAIN.take += Name.MAIN.CocaineStackAmmount;
                            }
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");

                            handlootprop.IsVisible = false;
                            LeSecondInt = 10;
                        }
                        break;
                    case 10:
                        LeSecondInt = 10;
                        break;
                }
            }
            #endregion

            #region Seventh Cash Grab

            // Case 10 is entered from state 30 of stackgrab. It re-arms the take counter every tick
            // while the hand prop is away from the bag. Bringing the prop within 0.33 m lets the
            // block above add one stack value. Moving it away again re-arms the counter for the
            // next add.
            if (TimerBar)
            {
                // This block runs after the add block above in the same tick. On the tick the hand
                // prop arrives, the add happens first and case 10 then clears LeSecondBool; in the
                // other order the flag would be cleared before the add could run.
                switch (TimerBarInt)
                {
                    // Case 0 shows the hand prop on the player's CASH_APPEAR animation event and
                    // hides it again, with the counter sounds, on RELEASE_CASH_DESTROY.
                    case 0:

                        if (Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, GTA.Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "CASH_APPEAR")))
                        {
                            Function.Call((Hash)0x7A2D8AD0A9EB9C3F, "HUD_FRONTEND_CUSTOM_SOUNDSET");
                            Function.Call(Hash.SET_ENTITY_VISIBLE, handlootprop, true, 0);
                        }

                        if (Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, GTA.Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY")))
                        {
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");


                            handlootprop.IsVisible = false;
                        }

                        break;
                    case 10:

                        // A distance of exactly 0.33 m matches neither test, so on that tick both
                        // flags are left as they were.
                        if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                        {
                            LeSecondBool = false;
                            handlootprop.IsCollisionEnabled = false;
                            handlootprop.IsVisible = false;
                        }
                        if (handlootprop.Position.DistanceTo(bagprop6.Position) > 0.33f)
                        {
                            LeSecondBool = true;
                            LeSecondInt = 0;
                            handlootprop.IsCollisionEnabled = false;
                            handlootprop.IsVisible = false;
                        }
                        break;
                }
            }


            #endregion


            #region SEVENTH CASH GRAB

            // The same one-add scheme as the block at the top, but keyed on LeSecondBool4 and
            // LeSecondInt4, and adding a fixed 376000 instead of a value chosen by
            // whichCashGrabAdd.
            if (LeSecondBool4)
            {
                switch (LeSecondInt4)
                {
                    case 0:
                        if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                        {
                            Name.MAIN.take += 376000;

                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");

                            handlootprop.IsVisible = false;
                            LeSecondInt4 = 10;
                        }
                        break;
                    case 10:
                        LeSecondInt4 = 10;
                        break;
                }
            }
            #endregion


            #region Eigth CASH GRAB

            // This mirrors the TimerBar block for TimerBar4, TimerBarInt4 and LeSecondBool4, and
            // it likewise runs after the add block it re-arms.
            if (TimerBar4)
            {
                switch (TimerBarInt4)
                {
                    case 0:

                        if (Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, GTA.Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "CASH_APPEAR")))
                        {
                            Function.Call((Hash)0x7A2D8AD0A9EB9C3F, "HUD_FRONTEND_CUSTOM_SOUNDSET");
                            Function.Call(Hash.SET_ENTITY_VISIBLE, handlootprop, true, 0);
                        }

                        if (Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, GTA.Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY")))
                        {
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");

                            handlootprop.IsVisible = false;
                        }

                        break;
                    case 10:

                        if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                        {
                            LeSecondBool4 = false;
                            handlootprop.IsCollisionEnabled = false;
                            handlootprop.IsVisible = false;
                        }
                        if (handlootprop.Position.DistanceTo(bagprop6.Position) > 0.33f)
                        {
                            LeSecondBool4 = true;
                            LeSecondInt4 = 0;
                            handlootprop.IsCollisionEnabled = false;
                            handlootprop.IsVisible = false;
                        }
                        break;
                }
            }

            #endregion  


            // indexbool is true from the start and this class never clears it, so the switch on
            // indexint alone decides whether stacks are scanned.
            if (indexbool)
            {
                switch (indexint)
                {
                    // A running grab advances only on ticks where this scan finds its stack. If
                    // the player ends up more than 1.5 m away, stackgrab is not called for that
                    // stack and its state holds.
                    case 0:
                        // The search radius is 1.5 m, but stackgrab only shows its prompt inside
                        // 0.9 m. A prop found here can still be ignored until the player steps
                        // closer.
                        Prop[] nearbyCash = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model("h4_prop_h4_cash_stack_01a"));
                        if (nearbyCash.Length > 0)
                        {
                            // If several cash stacks are within 0.9 m, each one shows the prompt.
                            // The first call in scan order that starts a grab moves gtgrabint5 off
                            // 0, and the guard in stackgrab then makes the others return at once.
                            for (int i = 0; i < nearbyCash.Length; i++)
                            {
                                if (nearbyCash[i].Model == new Model("h4_prop_h4_cash_stack_01a"))
                                {
                                    cashprop = nearbyCash[i];
                                    // stackgrab is called for every matching prop in range on every
                                    // tick. Once a grab is running, only the stack it was started
                                    // on moves the shared state in gtgrabint5 on.
                                    stackgrab(cashprop, "cash", 0);
                                }
                            }
                        }


                        // Weed stacks pass 1, so the add uses WeedAmmountStack and the prompt
                        // reads "weed".
                        Prop[] nearbyWeed = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model("h4_prop_h4_weed_stack_01a"));
                        if (nearbyWeed.Length > 0)
                        {
                            for (int i = 0; i < nearbyWeed.Length; i++)
                            {
                                if (nearbyWeed[i].Model == new Model("h4_prop_h4_weed_stack_01a"))
                                {
                                    weedprop = nearbyWeed[i];
                                    stackgrab(weedprop, "weed", 1);
                                }
                            }
                        }
                        // Cocaine stacks pass 2, which selects CocaineStackAmmount for the add.
                        Prop[] nearbyCoke = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model("h4_prop_h4_coke_stack_01a"));
                        if (nearbyCoke.Length > 0)
                        {
                            for (int i = 0; i < nearbyCoke.Length; i++)
                            {
                                if (nearbyCoke[i].Model == new Model("h4_prop_h4_coke_stack_01a"))
                                {
                                    cokeprop = nearbyCoke[i];
                                    stackgrab(cokeprop, "cocaine", 2);
                                }
                            }
                        }


                        break;
                    // -10 is indexint's starting value; here, as for every value other than 0, no
                    // scan runs.
                    case -10:
                        break;



                    default:
                        break;


                }
            }

        }

        /// <summary>
        /// Shows text as the help message for the current frame only, so callers repeat it on every
        /// tick for as long as the prompt should stay. The game replaces the ~INPUT_...~ tokens in
        /// the text with the key bound to that control.
        /// </summary>
        public static void DisplayHelpTextThisFrame(string text)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_HELP, 0, 0, 1, -1);
        }
        /// <summary>
        /// Sets component 9 to drawable 1 for the three story characters and component 5 to
        /// drawable 45 for the two freemode models; any other model is left unchanged. State 50
        /// calls it after deleting bagprop6.
        /// </summary>
        private void AddDuffel()
        {
            if (Game.Player.Character.Model == PedHash.Franklin)
            {
                Ped duffel1a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel1a, 9, 1, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.Michael)
            {
                Ped duffel1a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel1a, 9, 1, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.Trevor)
            {
                Ped duffel3a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel3a, 9, 1, 0, 2);

            }
            if (Game.Player.Character.Model == PedHash.FreemodeMale01)
            {
                Ped duffel2a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel2a, 5, 45, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.FreemodeFemale01)
            {
                Ped duffel3a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel3a, 5, 45, 0, 2);

            }
        }
        /// <summary>
        /// Sets the same components back to drawable 0 for the same five models. State 0 calls it
        /// before creating bagprop6, and AddDuffel undoes it in state 50.
        /// </summary>
        private void DelDuffel()
        {
            if (Game.Player.Character.Model == PedHash.Franklin)
            {
                Ped duffel1a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel1a, 9, 0, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.Michael)
            {
                Ped duffel1a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel1a, 9, 0, 0, 2);
            }

            if (Game.Player.Character.Model == PedHash.Trevor)
            {
                Ped duffel1a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel1a, 9, 0, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.FreemodeMale01)
            {
                Ped duffel2a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel2a, 5, 0, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.FreemodeFemale01)
            {
                Ped duffel1a = Game.Player.Character;
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, duffel1a, 5, 0, 0, 2);
            }
        }

        /// <summary>
        /// Advances the grab of the stack prop by one step on each call. type is only used in the
        /// prompt text. takebarInt picks which stack value is added to the take (0 cash, 1 weed, 2
        /// cocaine). Later states read bagprop6, handlootprop, syncscene and syncscene2, so these
        /// fields must outlive a single call.
        /// </summary>
        public unsafe void stackgrab(Prop stack, string type, int takebarInt)
        {

            // The state test comes first, so grabbedstack, which is null until a prompt is first
            // taken, is read only while a grab runs. Any other stack in range is then ignored
            // until state 50 resets gtgrabint5 to 0.
            if (gtgrabint5 != 0 && stack.Handle != grabbedstack.Handle) return;
            switch (gtgrabint5)
            {
                #region CASH




                case 0:
                    // The prompt shows only inside 0.9 m, which is within the 1.5 m scan radius.
                    if (Game.Player.Character.Position.DistanceTo(stack.Position) < 0.9f)
                    {
                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");
                        // Script.Wait(0) yields until a later tick, so this call, and OnTick with
                        // it, does not return until the dictionary is loaded.
                        while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "anim@scripted@heist@ig1_table_grab@cash@male@"))
                        {
                            Script.Wait(0);
                        }
                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to take the " + type);
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            // The stack is recorded before any later wait, so from here on only
                            // this stack passes the guard.
                            grabbedstack = stack;
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");
                            while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "anim@scripted@heist@ig1_table_grab@cash@male@"))
                            {
                                Script.Wait(0);
                            }

                            // This native is called with true here and with false at the end of
                            // state 50.
                            Function.Call((Hash)0x8EEDA153AD141BA4, player, true);
                            // animcamrot receives the clip's start position and animcampos its
                            // start rotation, both relative to the stack; the calls below use
                            // animcamrot's X, Y and Z and only animcampos.Z.
                            Vector3 animcamrot = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_POSITION,
                            "anim@scripted@heist@ig1_table_grab@cash@male@",
                            "enter",
                            stack.Position.X, stack.Position.Y, stack.Position.Z,
                            stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z, 0.0f, 2);
                            Vector3 animcampos = Function.Call<Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_ROTATION,
                            "anim@scripted@heist@ig1_table_grab@cash@male@",
                            "enter",
                            stack.Position.X, stack.Position.Y, stack.Position.Z,
                            stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z, 0.0f, 2);

                            // The pointer argument means stackgrab must stay unsafe. a is filled in
                            // by the first call and then passed to the following ones.
                            int a = 0;
                            Function.Call((Hash)0xE8854A4326B9E12B, &a);
                            Function.Call((Hash)0xD04FE6765D990A06, 0, animcamrot.X, animcamrot.Y, animcamrot.Z, animcampos.Z, 0.75f);
                            Function.Call((Hash)0x39E72BC99E6360CB, a);
                            Function.Call((Hash)0x5ABA3986D90D8A3B, GTA.Game.Player.Character, a);
                            Function.Call((Hash)0x3841422E9C488D8C, &a);


                            // After 500 ms, this polls a native on the player every tick and goes
                            // on to the bag set-up only once the native returns -1.
                            Script.Wait(500);
                            while (!(Function.Call<int>((Hash)0x00A9010CFE1E3533, GTA.Game.Player.Character) == -1))
                            {
                                Script.Wait(0);
                            }

                            // The component is cleared before the bag prop is spawned; AddDuffel
                            // sets it again in state 50.
                            DelDuffel();

                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");
                            Model bagmodel = new Model("h4_p_h4_m_bag_var22_arm_s");
                            // Request waits up to 10000 ms. If the model is not valid or not in
                            // the game's archives, no bag is made and this branch leaves the state
                            // alone.
                            bagmodel.Request(10000);
                            if (bagmodel.IsValid && bagmodel.IsInCdImage)
                            {
                                while (!bagmodel.IsLoaded) Script.Wait(50);
                                bagprop6 = World.CreateProp(bagmodel, GTA.Game.Player.Character.Position, false, false);


                                bagprop6.IsCollisionEnabled = false;
                                // Either prop's success moves the state to 10; if neither model
                                // passes its check, the state stays 0 and the prompt returns on
                                // the next call.
                                gtgrabint5 = 10;
                            }


                            Model cashpilemodel = new Model("hei_prop_heist_cash_pile");
                            cashpilemodel.Request(10000);
                            if (cashpilemodel.IsValid && cashpilemodel.IsInCdImage)
                            {
                                while (!cashpilemodel.IsLoaded) Script.Wait(50);
                                handlootprop = World.CreateProp(cashpilemodel, GTA.Game.Player.Character.Position, false, false);


                                handlootprop.IsCollisionEnabled = false;
                                // The hand prop starts hidden and without collision; state 30
                                // attaches it to the player.
                                handlootprop.IsVisible = false;
                                gtgrabint5 = 10;
                            }
                        }

                    }
                    break;
                // This creates two scenes at the stack's position and rotation. syncscene drives the
                // player and the bag; syncscene2 is reserved for the stack.
                case 10:
                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");


                    syncscene = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE,
                        stack.Position.X, stack.Position.Y, stack.Position.Z,
                        stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                        2);
                    syncscene2 = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE, stack.Position.X, stack.Position.Y, stack.Position.Z,
                        stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                        2);

                    // The enter clip is played on the player and the bag through syncscene, whose
                    // phase state 30 waits on.
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@scripted@heist@ig1_table_grab@cash@male@", "enter", 4.000f, -15.000f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene, "enter_bag", "anim@scripted@heist@ig1_table_grab@cash@male@", 1.000f, -1.000f, 0, 1148846080);
                    Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", -1);
                    Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", false);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", false);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", -1);

                    gtgrabint5 = 30;
                    break;
                case 30:

                    Function.Call((Hash)0x79C0E43EB9B944E2, Function.Call<Hash>(Hash.GET_HASH_KEY, "CASINO_BLACKJACK_CAMERA"));


                    // Nothing happens until the enter scene passes phase 0.99; then the add system
                    // is armed and the grab clip starts.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > 0.99f)
                    {

                        // TimerBarInt 10 selects the re-arm case in OnTick. LeSecondBool is false
                        // at this point, so the first add is armed on the next tick that finds the
                        // hand prop more than 0.33 m from the bag.
                        TimerBar = true;
                        TimerBarInt = 10;
                        whichCashGrabAdd = takebarInt;
                        handlootprop.IsCollisionEnabled = false;
                        handlootprop.IsVisible = false;

                        // Zero offset and rotation place the prop at bone 60309 of the player, so
                        // it moves with the grab clip and its distance to the bag rises and falls
                        // with each reach.
                        Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, handlootprop, GTA.Game.Player.Character, Function.Call<int>(Hash.GET_PED_BONE_INDEX, GTA.Game.Player.Character, 60309), 0f, 0f, 0f, 0f, 0f, 0f, false, false, false, false, 0, true);



                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");

                        syncscene = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE,
                            stack.Position.X, stack.Position.Y, stack.Position.Z,
                            stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                            2);
                        syncscene2 = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE, stack.Position.X, stack.Position.Y, stack.Position.Z,
                            stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                            2);



                        Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@scripted@heist@ig1_table_grab@cash@male@", "grab", 4.000f, -15.000f, 3341, 16, 1148846080, 0);
                        Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene, "grab_bag", "anim@scripted@heist@ig1_table_grab@cash@male@", 1.000f, -1.000f, 0, 1148846080);
                        // syncscene2 carries the stack's own grab clip; state 31 gives both scenes
                        // the same rate, so the clips stay in step.
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, stack, syncscene2, "grab_cash", "anim@scripted@heist@ig1_table_grab@cash@male@", 1.000f, -1.000f, 0, 1148846080);
                        Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", false);
                        Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEIST3/HEIST_FINALE_STEAL_PAINTINGS", false);
                        // The speed starts at the 0.5 floor, so the pause checks in state 31 apply
                        // from its first tick.
                        cashspeed = 0.5f;
                        gtgrabint5 = 31;

                    }
                    break;
                case 31:

                    Function.Call((Hash)0x79C0E43EB9B944E2, Function.Call<Hash>(Hash.GET_HASH_KEY, "CASINO_BLACKJACK_CAMERA"));


                    // Both phases are read on each tick. Only setanimphaseagain is restored later,
                    // and state 32 overwrites it with the phase at the moment of the pause.
                    setanimphaseagain = Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene);
                    setanimphaseagain2 = Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2);
                    World.DrawMarker(MarkerType.VerticalCylinder, stack.Position, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Color.FromArgb(0, 0, 225));

                    // Outside 1 m none of the speed, pause or finish checks run, so the state
                    // stays 31 and the scenes keep their last rate.
                    if (Game.Player.Character.Position.DistanceTo(stack.Position) < 1f)
                    {
                        DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ To Grab Faster, Stop Clicking ~INPUT_ATTACK~ To Grab Slower ");
                        if (Game.IsControlJustPressed(GTA.Control.Attack))
                        {

                            // Each click adds 0.1 and delays the next drop by 400 ms. For example,
                            // three quick clicks from 0.5 give 0.6, 0.7 and 0.8; with the button
                            // released, the rate then falls to 0.7, 0.6 and 0.5 in 400 ms steps.
                            gametimer = Game.GameTime + 400;

                            cashspeed = cashspeed + 0.1f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                        }
                        // A drop needs the button to be up and 400 ms to have passed since the
                        // last click or drop.
                        if (!Game.IsControlPressed(GTA.Control.Attack))
                        {
                            if (Game.GameTime > gametimer)
                            {
                                cashspeed = cashspeed - 0.1f;
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                                Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                                gametimer = Game.GameTime + 400;
                            }
                        }
                        // The rate is capped at 1.2 and floored at 0.5, and the clamped rate is
                        // sent to the scenes again, so they never run outside that range.
                        if (cashspeed > 1.2f)
                        {
                            cashspeed = 1.2f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                        }
                        if (cashspeed <= 0.5f)
                        {
                            cashspeed = 0.5f;
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);
                        }
                        // Pauses happen only at the floor speed: when cashspeed is within 0.0001
                        // of 0.5 and the phase sampled this tick is within 0.0001 of one of the
                        // eight listed values, both scenes stop and the grab moves to state 32.
                        // The speed tolerance is there because repeated 0.1 steps in float
                        // arithmetic don't land exactly on 0.5.
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.07581061f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.1886026f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.2877125f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.3761532f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.4456724f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.5407974f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.6629107f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }
                        if (Math.Abs(cashspeed - 0.5f) < 0.0001f && Math.Abs(Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) - 0.7866768f) < .0001f)
                        {
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, 0.0f);
                            gtgrabint5 = 32;

                        }




                        // Reaching phase 0.99 at any speed ends the grab clip and hands over to
                        // state 40.
                        if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > 0.99f)
                        {
                            gtgrabint5 = 40;
                        }
                    }
                    break;
                case 32:

                    Function.Call((Hash)0x79C0E43EB9B944E2, Function.Call<Hash>(Hash.GET_HASH_KEY, "CASINO_BLACKJACK_CAMERA"));

                    // The phase is saved before the scene is stopped, so state 34 can restore it.
                    setanimphaseagain = Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");


                    idlescene = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE,
                            stack.Position.X, stack.Position.Y, stack.Position.Z,
                            stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                            2);
                    // The looped idle runs on its own scene. syncscene and syncscene2 keep their
                    // handles, and state 33 sets their rate again.
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, idlescene, "anim@scripted@heist@ig1_table_grab@cash@male@", "grab_idle", 4.000f, -15.000f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, idlescene, "grab_idle_bag", "anim@scripted@heist@ig1_table_grab@cash@male@", 1.000f, -1.000f, 0, 1148846080);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", false);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEIST3/HEIST_FINALE_STEAL_PAINTINGS", false);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_LOOPED, idlescene, true);

                    gtgrabint5 = 33;
                    break;
                case 33:
                    Function.Call((Hash)0x79C0E43EB9B944E2, Function.Call<Hash>(Hash.GET_HASH_KEY, "CASINO_BLACKJACK_CAMERA"));

                    DisplayHelpTextThisFrame("Click ~INPUT_ATTACK~ to start grabbing again.");

                    if (Game.IsControlJustPressed(GTA.Control.Attack))
                    {
                        // 0.7 keeps the resume clear of the pause checks: state 34 restores a
                        // phase that matched a listed value, and at 0.5 state 31 would stop again
                        // at once. With no clicks, the first drop comes after 800 ms (0.6) and the
                        // next after 400 ms more (0.5).
                        cashspeed = 0.7f;
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, cashspeed);
                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene2, cashspeed);

                        gametimer = Game.GameTime + 800;
                        gtgrabint5 = 34;
                    }
                    break;
                case 34:
                    Function.Call((Hash)0x79C0E43EB9B944E2, Function.Call<Hash>(Hash.GET_HASH_KEY, "CASINO_BLACKJACK_CAMERA"));

                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");


                    // Fresh scenes replace the ones paused in state 32; their phase is then set to
                    // the saved value, and control returns to state 31.
                    syncscene = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE,
                        stack.Position.X, stack.Position.Y, stack.Position.Z,
                        stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                        2);
                    syncscene2 = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE, stack.Position.X, stack.Position.Y, stack.Position.Z,
                        stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                        2);

                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene, "anim@scripted@heist@ig1_table_grab@cash@male@", "grab", 4.000f, -15.000f, 3341, 16, 1148846080, 0);
                    Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene, "grab_bag", "anim@scripted@heist@ig1_table_grab@cash@male@", 1.000f, -1.000f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, stack, syncscene2, "grab_cash", "anim@scripted@heist@ig1_table_grab@cash@male@", 1.000f, -1.000f, 0, 1148846080);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", false);
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "DLC_HEIST3/HEIST_FINALE_STEAL_PAINTINGS", false);
                    // Both scenes resume at syncscene's saved phase, so the player, bag and stack
                    // clips line up.
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene, setanimphaseagain);
                    Function.Call(Hash.SET_SYNCHRONIZED_SCENE_PHASE, syncscene2, setanimphaseagain);
                    gtgrabint5 = 31;
                    break;
                case 40:


                    Function.Call((Hash)0x79C0E43EB9B944E2, Function.Call<Hash>(Hash.GET_HASH_KEY, "CASINO_BLACKJACK_CAMERA"));


                    // The state waits for the grab scene to pass 0.999 before it hides the stack
                    // and stops the add system.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene) > 0.999f)
                    {

                        Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, syncscene, 0.0f);
                        stack.IsVisible = false;

                        // Clearing TimerBar stops the block in OnTick that re-arms the take
                        // counter, and clearing LeSecondBool disarms an add still pending, so
                        // nothing more is added after the grab clip ends.
                        TimerBar = false;
                        LeSecondBool = false;


                        Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");


                        syncscene = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE,
                                stack.Position.X, stack.Position.Y, stack.Position.Z,
                                stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                                2);
                        syncscene2 = Function.Call<int>(Hash.NETWORK_CREATE_SYNCHRONISED_SCENE, stack.Position.X, stack.Position.Y, stack.Position.Z,
                    stack.Rotation.X, stack.Rotation.Y, stack.Rotation.Z,
                    2);

                        // The exit runs on syncscene2 rather than syncscene. State 50 waits on
                        // syncscene2's phase, so both must keep using the same handle.
                        Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, syncscene2, "anim@scripted@heist@ig1_table_grab@cash@male@", "exit", 4.000f, -15.000f, 3341, 16, 1148846080, 0);
                        Function.Call((Hash)0x40FDEDB72F8293B2, Game.Player.Character);
                        Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, syncscene2, "exit_bag", "anim@scripted@heist@ig1_table_grab@cash@male@", 1.000f, -1.000f, 0, 1148846080);

                        gtgrabint5 = 50;
                    }
                    break;
                case 50:

                    // Cleanup waits for the exit scene on syncscene2 to pass 0.999.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, syncscene2) > 0.999f)
                    {

                        // Everything made in state 0 is removed here: the bag and hand props and
                        // the looted stack are deleted, the player's tasks are cleared and the
                        // component is set back. Deleting the stack keeps the scan from offering
                        // it again.
                        AddDuffel();
                        bagprop6.Delete();
                        AnimsFinishInt++;
                        stack.Delete();
                        cashspeed = 0.5f;
                        handlootprop.Delete();
                        GTA.Game.Player.Character.Task.ClearAll();

                        Function.Call((Hash)0x8EEDA153AD141BA4, player, false);
                        // Name.MAIN.animsfinishedcheck and AnimsFinishInt each rise once per
                        // finished grab. Setting gtgrabint5 to 0 lets the next stack in range show
                        // its prompt.
                        Name.MAIN.animsfinishedcheck++;

                        gtgrabint5 = 0;
                    }
                    break;
                    #endregion

            }
        }

    }
}
