/*
 * Captures and restores ped outfits and plays a bolt-cutter lock-break sequence, with small
 * helpers for the clipboard and scaleform parameters. saveOutfitClipboard reads a ped's component
 * and prop slots into the D and T fields and hands a block of Function.Call lines to
 * CopyToClipboard. lockbreakanim1 is a staged routine meant to be called repeatedly: stage 0 waits
 * for the player near the lock and spawns the bag and cutter props, stage 10 starts the
 * synchronized scenes, and stage 20 cleans up once the scene ends. SetPedOutfitCutsceneEPSILON
 * stores "slot_drawable_texture" strings in the static CutscenePed1Comp array, and
 * GetPedOutfitCutsceneEPSILON parses them back, so the store call has to run before the restore
 * call.
 */
using System;
using GTA;
using GTA.Native;
using GTA.Math;
using GTA.UI;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace Name
{
    public partial class MAIN : Script
    {

        #region Extra
        /// <summary>
        /// Reads drawable and texture indices for component slots 0 to 11 and prop slots 0 to 2
        /// into the shared D0..D14 and T0..T14 fields, then builds one Function.Call line per slot
        /// from them, so each field is overwritten on every call.
        /// </summary>
        private void saveOutfitClipboard(Ped ped)
        {
            /*copy ped information to clipboard in form of code*/
            /*components*/
            D0 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 0 });
            // Each component slot keeps its drawable index in the D field with the same number and
            // its texture in the matching T field, which lets the string below pair D3 with T3 and
            // so on.
            D1 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 1 });
            D2 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 2 });
            D3 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 3 });
            D4 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 4 });
            D5 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 5 });
            D6 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 6 });
            D7 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 7 });
            D8 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 8 });
            D9 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 9 });
            D10 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 10 });
            D11 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, new InputArgument[] { ped, 11 });
            /*props*/
            D12 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, new InputArgument[] { ped, 0 });//hat
            D13 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, new InputArgument[] { ped, 1 });//glasses
            D14 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, new InputArgument[] { ped, 2 });//ear

            /*textures*/
            T0 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 0 });
            T1 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 1 });
            T2 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 2 });
            T3 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 3 });
            T4 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 4 });
            T5 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 5 });
            T6 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 6 });
            T7 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 7 });
            T8 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 8 });
            T9 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 9 });
            T10 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 10 });
            T11 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, new InputArgument[] { ped, 11 });
            // Prop textures fill T12 to T14, so slot n of props lines up with D(12+n) and T(12+n)
            // in the output.
            T12 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, new InputArgument[] { ped, 0 });//hat
            T13 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, new InputArgument[] { ped, 1 });//glasses
            T14 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, new InputArgument[] { ped, 2 });//ear

            // Each output line ends with a literal 1 as the last native argument; for example,
            // slot 3 with drawable 4 and texture 2 becomes
            // "Function.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},3,4,2,1);", with {ped} filled
            // by the Ped's string form.
            CopyToClipboard("" +
                    $"Function.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},0,{D0},{T0},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},1,{D1},{T1},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},2,{D2},{T2},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},3,{D3},{T3},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},4,{D4},{T4},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},5,{D5},{T5},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},6,{D6},{T6},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},7,{D7},{T7},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},8,{D8},{T8},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},9,{D9},{T9},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},10,{D10},{T10},1);" +
                    $"\nFunction.Call(Hash.SET_PED_COMPONENT_VARIATION,{ped},11,{D11},{T11},1);" +
                    $"\nFunction.Call(Hash.SET_PED_PROP_INDEX,{ped},0,{D12},{T12},1);" +
                    $"\nFunction.Call(Hash.SET_PED_PROP_INDEX,{ped},1,{D13},{T13},1);" +
                    $"\nFunction.Call(Hash.SET_PED_PROP_INDEX,{ped},2,{D14},{T14},1);");
        }
        #endregion Extra
        #region LostMcHeist
        #region Chapter1

        /// <summary>
        /// Runs one stage per call, selected by lockbreakanim1int, and records progress by writing
        /// MissionIndex (80, 90, then 100). The method never assigns lockbreakanim1int itself, so
        /// the stage moves on only when something else sets it.
        /// </summary>
        private void lockbreakanim1(Prop lockprop)
        {
            switch (lockbreakanim1int)
            {
                case 0:
                    // Nothing happens until the player is within 2 units of the lock prop, and the
                    // prompt is redrawn only on calls where that holds.
                    if (Game.Player.Character.Position.DistanceTo(lockprop.Position) < 2f)
                    {
                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to break lock");
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            // The dictionary load blocks this script with Wait(0) per frame until
                            // it is ready, because the offset queries below need the clip data.
                            Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig4_bolt_cutters@male@");
                            while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, "anim@scripted@heist@ig4_bolt_cutters@male@")) Wait(0);
                            // Asks where the "action_male" clip starts relative to the lock's
                            // position and rotation, so the player can be walked to the exact
                            // start pose.
                            GTA.Math.Vector3 coord = Function.Call<GTA.Math.Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_POSITION, "anim@scripted@heist@ig4_bolt_cutters@male@", "action_male", lockprop.Position.X, lockprop.Position.Y, lockprop.Position.Z, lockprop.Rotation.X, lockprop.Rotation.Y, lockprop.Rotation.Z, 0f, 2);
                            GTA.Math.Vector3 coord2 = Function.Call<GTA.Math.Vector3>(Hash.GET_ANIM_INITIAL_OFFSET_ROTATION, "anim@scripted@heist@ig4_bolt_cutters@male@", "action_male", lockprop.Position.X, lockprop.Position.Y, lockprop.Position.Z, lockprop.Rotation.X, lockprop.Rotation.Y, lockprop.Rotation.Z, 0f, 2);
                            // coord2.Z is used as the target heading. The 1500 ms wait gives the
                            // slide time to finish before the props spawn at the player's
                            // position.
                            Function.Call(Hash.TASK_PED_SLIDE_TO_COORD, Game.Player.Character, coord.X, coord.Y, coord.Z, coord2.Z, 1f);
                            Wait(1500);
                            DelDuffel();
                            /*pickup bag (anim?)*/
                            Model modelcbag = new Model("hei_p_m_bag_var22_arm_s");
                            // Waits up to 10000 ms for the bag model. If the model is not valid or
                            // not in the image, no bag is created and this block leaves
                            // MissionIndex unchanged.
                            modelcbag.Request(10000);
                            if (modelcbag.IsValid && modelcbag.IsInCdImage)
                            {
                                while (!modelcbag.IsLoaded) Wait(50);
                                // Collision is turned off so the bag, spawned at the player's
                                // position, does not push the player while it is attached to the
                                // scene.
                                bagprop6 = World.CreateProp(modelcbag, Game.Player.Character.Position, false, false);
                                bagprop6.IsCollisionEnabled = false;
                                MissionIndex = 80;
                            }
                            /*pickup bolt cutter (anim?)*/
                            Model modelbc = new Model("h4_prop_h4_bolt_cutter_01a");
                            // The cutter request uses a 100 ms timeout, but the IsLoaded loop
                            // below still waits in 50 ms steps until the model arrives.
                            // MissionIndex becomes 80 if either model block succeeds.
                            modelbc.Request(100);
                            if (modelbc.IsValid && modelbc.IsInCdImage)
                            {
                                while (!modelbc.IsLoaded) Wait(50);
                                boltcutteranim = World.CreateProp(modelbc, Game.Player.Character.Position, false, false);
                                boltcutteranim.IsCollisionEnabled = false;
                                MissionIndex = 80;
                            }

                        }

                    }
                    break;
                case 10:
                    // The dictionary is requested again without waiting, so this stage relies on
                    // stage 0 having already loaded it.
                    Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_HEI4/DLCHEI4_GENERIC_01", false);
                    Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig4_bolt_cutters@male@");
                    // Both scenes are anchored at the lock prop's position and rotation with
                    // rotation order 2, the same anchor used for the offset query in stage 0, so
                    // the player lines up with the start pose.
                    lockbreakscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, lockprop.Position.X, lockprop.Position.Y, lockprop.Position.Z, lockprop.Rotation.X, lockprop.Rotation.Y, lockprop.Rotation.Z, 2);
                    cutterscene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, lockprop.Position.X, lockprop.Position.Y, lockprop.Position.Z, lockprop.Rotation.X, lockprop.Rotation.Y, lockprop.Rotation.Z, 2);
                    // Puts the player into lockbreakscene playing "action_male". The bag and the
                    // chain on the lock prop join the same scene below, so all three stay in step.
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, lockbreakscene, "anim@scripted@heist@ig4_bolt_cutters@male@", "action_male", 4.0f, -15.0f, 3341, 16, 1148846080, 0);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, bagprop6, lockbreakscene, "action_bag", "anim@scripted@heist@ig4_bolt_cutters@male@", 1.0f, -1f, 0, 1148846080);
                    // The cutter plays on its own scene, cutterscene, not on lockbreakscene, so its
                    // phase runs independently; only lockbreakscene's phase is checked before
                    // cleanup.
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, boltcutteranim, cutterscene, "action_cutter", "anim@scripted@heist@ig4_bolt_cutters@male@", 1.0f, -1f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, lockprop, lockbreakscene, "action_chain", "anim@scripted@heist@ig4_bolt_cutters@male@", 1.0f, -1f, 0, 1148846080);
                    // Forces an immediate animation update so the player snaps into the scene pose
                    // on this frame rather than the next.
                    Function.Call(Hash.FORCE_ENTITY_AI_AND_ANIMATION_UPDATE, Game.Player.Character);
                    MissionIndex = 90;
                    break;
                case 20:
                    // Checked once per call, so this stage is polled until lockbreakscene passes
                    // 99% of its phase. The cutter's own scene is not checked before it is
                    // deleted.
                    if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, lockbreakscene) > 0.99f)
                    {
                        // The lock, bag and cutter props are deleted, and a duffel with variation
                        // 0 is added back, replacing the bag that DelDuffel removed in stage 0.
                        // Clearing the player's tasks then releases them from the synchronized
                        // scene.
                        lockprop.Delete();
                        bagprop6.Delete();
                        boltcutteranim.Delete();
                        AddDuffelwithvariation(0);
                        Game.Player.Character.Task.ClearAll();
                        MissionIndex = 100;
                    }
                    break;
            }
        }
        #endregion Chapter1
        #region Chapter6
        #region Loops

        #endregion

        #region OutfitCounter
        #region Michael

        /// <summary>
        /// Despite the name, this reads the ped's outfit. For "michael" only (an exact,
        /// case-sensitive match), it writes each component slot into CutscenePed1Comp as
        /// "slot_drawable_texture"; for example, slot 3 with drawable 1 and texture 0 is stored as
        /// "3_1_0". Any other MP value stores nothing, and a null MP throws.
        /// </summary>
        public static void SetPedOutfitCutsceneEPSILON(string MP, Ped NonCutscene)
        {
            if (MP.Equals("michael"))
            {
                // Two native calls run per slot, so the drawable and texture are read separately
                // but from the same ped within the same call.
                CutscenePed1Comp[0] = $"0_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 0)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 0)}";
                CutscenePed1Comp[1] = $"1_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 1)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 1)}";
                CutscenePed1Comp[2] = $"2_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 2)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 2)}";
                CutscenePed1Comp[3] = $"3_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 3)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 3)}";
                CutscenePed1Comp[4] = $"4_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 4)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 4)}";
                CutscenePed1Comp[5] = $"5_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 5)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 5)}";
                CutscenePed1Comp[6] = $"6_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 6)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 6)}";
                CutscenePed1Comp[7] = $"7_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 7)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 7)}";
                CutscenePed1Comp[8] = $"8_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 8)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 8)}";
                CutscenePed1Comp[9] = $"9_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 9)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 9)}";
                CutscenePed1Comp[10] = $"10_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 10)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 10)}";
                CutscenePed1Comp[11] = $"11_{Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 11)}_{Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 11)}";
            }
        }

        /// <summary>
        /// Restores the outfit saved by SetPedOutfitCutsceneEPSILON onto the given ped, again only
        /// when MP is exactly "michael".
        /// </summary>
        public static void GetPedOutfitCutsceneEPSILON(string MP, Ped NonCutscene)
        {
            if (MP.Equals("michael"))
            {
                // Splitting "3_1_0" on '_' gives ["3","1","0"]. Index 0 is ignored because the
                // slot number is passed literally, index 1 is the drawable and index 2 is the
                // texture. An entry without two underscores or with non-numeric parts makes
                // int.Parse or the indexing throw.
                String[] array0 = CutscenePed1Comp[0].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 0, int.Parse(array0[1]), int.Parse(array0[2]), 1);
                String[] array1 = CutscenePed1Comp[1].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 1, int.Parse(array1[1]), int.Parse(array1[2]), 1);
                String[] array2 = CutscenePed1Comp[2].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 2, int.Parse(array2[1]), int.Parse(array2[2]), 1);
                String[] array3 = CutscenePed1Comp[3].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 3, int.Parse(array3[1]), int.Parse(array3[2]), 1);
                String[] array4 = CutscenePed1Comp[4].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 4, int.Parse(array4[1]), int.Parse(array4[2]), 1);
                String[] array5 = CutscenePed1Comp[5].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 5, int.Parse(array5[1]), int.Parse(array5[2]), 1);
                String[] array6 = CutscenePed1Comp[6].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 6, int.Parse(array6[1]), int.Parse(array6[2]), 1);
                String[] array7 = CutscenePed1Comp[7].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 7, int.Parse(array7[1]), int.Parse(array7[2]), 1);
                String[] array8 = CutscenePed1Comp[8].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 8, int.Parse(array8[1]), int.Parse(array8[2]), 1);
                String[] array9 = CutscenePed1Comp[9].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 9, int.Parse(array9[1]), int.Parse(array9[2]), 1);
                String[] array10 = CutscenePed1Comp[10].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 10, int.Parse(array10[1]), int.Parse(array10[2]), 1);
                String[] array11 = CutscenePed1Comp[11].Split(new char[] { '_' });
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 11, int.Parse(array11[1]), int.Parse(array11[2]), 1);
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion

        #region Stuff

        #region clipboard
        /*copy code text to clipboard*/
        public static void CopyToClipboard(string text)
        {
            // Thread has to be STA in order to access the clipboard (http://msdn.microsoft.com/en-us/library/system.threading.thread.setapartmentstate(v=vs.110).aspx)
            Thread thread = new Thread(() => Clipboard.SetText(text));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
        #endregion clipboard
        #region Scaleform
        /// <summary>
        /// Makes the same native call as ScaleformSTRING and pushes textheading as a single string
        /// parameter.
        /// </summary>
        private void func_string_parm2(string textheading)
        {
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_TEXTURE_NAME_STRING, new InputArgument[] { textheading });
        }
        /// <summary>
        /// Each of these helpers adds one parameter to the scaleform method call currently being
        /// built. They only take effect between beginning and ending such a call, and the order in
        /// which they are called sets the order of the parameters.
        /// </summary>
        private void ScaleformSTRING(string text)
        {
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_TEXTURE_NAME_STRING, new InputArgument[] { text });
        }
        /// <summary>
        /// Pushes an integer parameter. Use ScaleformFLOAT when the movie method expects a
        /// fractional number, since the two natives are distinct.
        /// </summary>
        private void ScaleformINT(int value)
        {
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, new InputArgument[] { value });

        }
        private void ScaleformFLOAT(float value)
        {
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_FLOAT, new InputArgument[] { value });

        }
        /// <summary>
        /// Pushes a boolean parameter onto the same pending method call.
        /// </summary>
        private void ScaleformBOOL(bool value)
        {
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_BOOL, new InputArgument[] { value });
        }
        #endregion
        #endregion 
    }
}
