/*
 * Places props at fixed coordinates, spawns random loot models, and runs two tick-driven screen
 * sequences: a mid-sized start message and a mission-passed stat wall drawn on three movies. Fixed
 * props go through propcreate, and random ones through stackrandspawner and trollyrandspawner.
 * Those two spawners keep what they create in stacklist and trollylist, and keep trolley blips in
 * trollybliplist, for other code to use. missionpassedscale2 and DrawShardMethod move one stage
 * per call using missionpassedscreen and drawShardSwitch, and compare deadlines in ShardTimer and
 * shardtimer against Game.GameTime, so both must be called every tick. RequestShard must fill
 * ShardMissionStartPass before Shard_In, Shard_Out or DrawShard can use it.
 */
using System.Timers;
using System.Drawing;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;


namespace Name
{
    public partial class MAIN : Script
    {
        #region PROP SPAWNS

        /// <summary>
        /// Furnishes the interior around z = -50 with a fixed set of shelves, tables, crates and
        /// bench items, calling propcreate once per prop with yaw-only rotations. Calling it twice
        /// places a second full set, because nothing here tracks what was already spawned. Small
        /// items sit about 0.84 above the tables they belong to: the table at z -50.000 carries the
        /// scale and stacks at z -49.160.
        /// </summary>
        public void BasementSpawnProps()
        {
            // Each call gives a position, a rotation whose only non-zero part is the Z (heading)
            // angle in degrees, a model name and two flags passed through unchanged to propcreate.
            propcreate(new Vector3(849.22f, -2994.581f, -49.994f), new Vector3(0, 0, -0.05f), "v_ret_fh_shelf_01", true, true);
            propcreate(new Vector3(852.002f, -2994.581f, -49.991f), new Vector3(0, 0, -0.05f), "v_ret_fh_shelf_02", true, true);
            propcreate(new Vector3(848.332f, -2996.275f, -49.991f), new Vector3(0, 0, 89.518f), "v_ret_fh_shelf_03", true, true);
            propcreate(new Vector3(844.729f, -3001.196f, -49.999f), new Vector3(0, 0, 89.002f), "imp_prop_impexp_boxpile_02", true, true);
            propcreate(new Vector3(851.267f, -3004.250f, -49.999f), new Vector3(0, 0, -178.834f), "imp_prop_impexp_boxpile_02", true, true);
            propcreate(new Vector3(844.108f, -2999.014f, -50.000f), new Vector3(0, 0, 89.747f), "prop_boxpile_02c", true, true);
            propcreate(new Vector3(845.645f, -2998.904f, -49.996f),  new Vector3(0, 0, 89.627f), "prop_boxpile_01a", true, true);
            propcreate(new Vector3(850.123f, -2995.939f, -50.000f), new Vector3(0, 0, -0.742f), "bkr_prop_weed_table_01a", true, true);
            propcreate(new Vector3(852.591f, -2996.009f, -50.000f), new Vector3(0, 0, 0.125f), "bkr_prop_weed_table_01b", true, true);
            propcreate(new Vector3(851.757f, -2995.738f, -49.160f), new Vector3(0, 0, -0.307f), "h4_prop_h4_coke_scale_03", true, true);
            propcreate(new Vector3(852.635f, -2996.245f, -49.158f), new Vector3(0, 0, 0.166f), "h4_prop_h4_coke_stack_01a", true, true);
            propcreate(new Vector3(851.773f, -2996.244f, -49.160f), new Vector3(0, 0, 0.166f), "h4_prop_h4_coke_testtubes", true, true);
            propcreate(new Vector3(853.508f, -2995.722f, -49.160f), new Vector3(0, 0, -19.086f), "bkr_prop_coke_bakingsoda_o", true, true);
            propcreate(new Vector3( 853.457f, -2996.086f, -49.155f), new Vector3(0, 0, -8.929f), "bkr_prop_coke_cut_02", true, true);
            propcreate(new Vector3(852.203f, -2995.750f, -49.160f), new Vector3(0, 0, -127.470f), "bkr_prop_coke_mold_01a", true, true);
            propcreate(new Vector3(852.759f, -2995.659f, -49.160f), new Vector3(0, 0, 153.239f), "bkr_prop_coke_mortalpestle", true, true);
            propcreate(new Vector3(853.099f, -2995.760f, -49.158f), new Vector3(0, 0, 9.930f), "bkr_prop_weed_bag_pile_01a", true, true);
            propcreate(new Vector3(854.397f, -2999.357f, -50.000f), new Vector3(0, 0, -89.674f), "v_ind_cf_shelf2", true, true);
            // Same model and heading as the line above but about 0.93 higher in z, so the two
            // shelves stand stacked on top of each other.
            propcreate(new Vector3(854.387f, -2999.357f, -49.070f), new Vector3(0, 0, -89.674f), "v_ind_cf_shelf2", true, true);
            propcreate(new Vector3(854.270f, -2999.425f, -48.984f), new Vector3(0, 0, -90.184f), "h4_prop_h4_coke_stack_01a", true, true);
            propcreate(new Vector3(854.590f, -3000.512f, -48.982f), new Vector3(0, 0, -108.567f), "bkr_prop_coke_cut_02", true, true);
            propcreate(new Vector3(854.389f, -2998.293f, -49.916f), new Vector3(0, 0, -90.298f), "bkr_prop_coke_dollmould", true, true);
            propcreate(new Vector3(854.301f, -2998.894f, -49.918f), new Vector3(0, 0, -84.548f), "xm3_prop_xm3_lsd_bottles3", true, true);
            propcreate(new Vector3(854.254f, -2999.828f, -49.819f), new Vector3(0, 0, -84.942f), "xm3_prop_xm3_lsd_bottles2", true, true);
            propcreate(new Vector3(854.173f, -3000.334f, -48.987f), new Vector3(0, 0, -88.523f), "xm3_prop_xm3_lsd_bottles1", true, true);
            propcreate(new Vector3(854.142f, -2998.619f, -48.989f), new Vector3(0, 0, -64.073f), "xm3_prop_xm3_lsd_bottles2", true, true);
            propcreate(new Vector3(854.328f, -2998.551f, -48.142f), new Vector3(0, 0, -89.895f), "bkr_prop_coke_block_01a", true, true);
            propcreate(new Vector3(854.328f, -2999.505f, -48.142f), new Vector3(0, 0, -89.895f), "bkr_prop_coke_block_01a", true, true);
            propcreate(new Vector3(854.328f, -3000.198f, -48.142f), new Vector3(0, 0, -89.895f), "bkr_prop_coke_block_01a", true, true);
            propcreate(new Vector3(854.373f, -2996.597f, -49.994f), new Vector3(0, 0, -90.009f), "v_ret_fh_shelf_01", true, true);
            propcreate(new Vector3(853.947f, -2994.582f, -49.994f), new Vector3(0, 0, -33.394f), "v_ret_fh_shelf_01", true, true);
            propcreate(new Vector3(854.513f, -3002.184f, -49.991f), new Vector3(0, 0, -89.100f), "v_ret_fh_shelf_02", true, true);
            propcreate(new Vector3(849.231f, -3004.844f, -49.991f), new Vector3(0, 0, 179.719f), "v_ret_fh_shelf_04", true, true);
            propcreate(new Vector3(846.722f, -3004.844f, -49.991f), new Vector3(0, 0, 179.719f), "v_ret_fh_shelf_03", true, true);
            propcreate(new Vector3(846.113f, -3001.052f, -49.871f), new Vector3(0, 0, 89.794f), "ex_prop_crate_narc_sc", true, true);
            propcreate(new Vector3(846.16f, -3003.154f, -50.000f), new Vector3(0, 0, 89.596f), "m24_1_prop_m41_palletcrates_01a", true, true);
            propcreate(new Vector3(847.459f, -3001.208f, -49.527f), new Vector3(0, 0, -78.155f), "imp_prop_impexp_coke_trolly", true, true);
            propcreate(new Vector3(850.466f, -3002.578f, -49.527f), new Vector3(0, 0, 11.648f), "imp_prop_impexp_coke_trolly", true, true);
        }

        /// <summary>
        /// Sets up the loot room at the upper location. Four stack slots get a random model each,
        /// then the tables and trolleys they rest on are placed with fixed models. Each stack
        /// position matches a table: the table at (989.648, -97.465, 73.845) carries the stack at
        /// (989.505, -97.311, 74.687), about 0.84 higher, and their headings agree within about 1
        /// degree.
        /// </summary>
        public void PropSpawn()
        {
            // Stacks are spawned before their tables. This works because each stack is frozen in
            // place and does not depend on the table being there first.
            stackrandspawner(new Vector3(989.505f, -97.311f, 74.687f), new Vector3(0, 0, -138.891f));
            stackrandspawner(new Vector3(975.739f, -95.633f, 74.688f), new Vector3(0, 0, 41.653f));
            stackrandspawner(new Vector3(983.378f, -92.702f, 74.695f), new Vector3(0, 0, 132.362f));
            stackrandspawner(new Vector3(986.839f, -92.812f, 74.849f), new Vector3(0, 0, -138.184f));

            propcreate(new Vector3(984.864f, -90.272f, 74.319f), new Vector3(0, 0, -176.098f), "imp_prop_impexp_coke_trolly", true, true);
            propcreate(new Vector3(976.501f, -102.964f, 74.318f), new Vector3(0, 0, 6.771f), "imp_prop_impexp_coke_trolly", true, true);
            propcreate(new Vector3(989.648f, -97.465f, 73.845f), new Vector3(0, 0, -137.828f), "bkr_prop_weed_table_01b", true, true);
            propcreate(new Vector3(983.293f, -92.842f, 73.852f), new Vector3(0, 0, 132.564f), "bkr_prop_weed_table_01b", true, true);
            propcreate(new Vector3(986.928f, -92.84f, 73.846f), new Vector3(0, 0, -137.554f), "ch_prop_ch_service_trolley_01a", true, true);
            propcreate(new Vector3(975.599f, -95.532f, 73.845f), new Vector3(0, 0, 42.126f), "bkr_prop_weed_table_01b", true, true);
        }

        /// <summary>
        /// Picks one of six trolley models at random, three cash and three gold, and spawns it
        /// frozen at pos with rotation rot. The trolley is added to trollylist, and its blip is
        /// added to trollybliplist. The choice is written to the fields rndtrolly, rndstringtrolly
        /// and trollyblipstring, so those fields always show the most recent spawn.
        /// </summary>
        public void trollyrandspawner(Vector3 pos, Vector3 rot)
        {
            // The native's upper bound is exclusive, so this returns 1 to 6 and each value matches
            // exactly one branch below. For example, 4 selects the first gold model with a gold
            // blip.
            rndtrolly = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 7);
            if (rndtrolly == 1)
            {
                rndstringtrolly = "ch_prop_ch_cash_trolly_01a";
                trollyblipstring = "cash";
            }

            if (rndtrolly == 2)
            {
                rndstringtrolly = "ch_prop_ch_cash_trolly_01b";
                trollyblipstring = "cash";
            }
            if (rndtrolly == 3)
            {
                rndstringtrolly = "ch_prop_ch_cash_trolly_01c";
                trollyblipstring = "cash";
            }
            if (rndtrolly == 4)
            {
                rndstringtrolly = "ch_prop_gold_trolly_01a";
                trollyblipstring = "gold";
            }
            if (rndtrolly == 5)
            {
                rndstringtrolly = "ch_prop_gold_trolly_01b";
                trollyblipstring = "gold";
            }
            if (rndtrolly == 6)
            {
                rndstringtrolly = "ch_prop_gold_trolly_01c";
                trollyblipstring = "gold";
            }

            Model trollymodel = new Model(rndstringtrolly);
            // The bool returned by Request is not checked; the wait loop inside the next block is
            // what holds the spawn back until the model is ready.
            trollymodel.Request(10000);

            // If the name does not resolve to a model in the game archives, nothing is spawned and
            // neither list changes.
            if (trollymodel.IsValid && trollymodel.IsInCdImage)
            {
                while (!trollymodel.IsLoaded) Script.Wait(50); // wait for the model to load
                // The NoOffset variant places the prop at exactly the given position instead of
                // adjusting it for the model's bounds.
                Prop trolly = World.CreatePropNoOffset(trollymodel, pos, true);
                trolly.Rotation = rot;
                // Frozen with collision on, so the trolley cannot be pushed or knocked over but
                // still blocks movement.
                trolly.IsPositionFrozen = true;
                trolly.IsCollisionEnabled = true;
                trollylist.Add(trolly);

                // Cash and gold trolleys get the same blip setup and differ only in sprite and
                // colour, which lets the two kinds be told apart on the map.
                if(trollyblipstring == "cash")
                {
                    trolly.AddBlip();
                    trolly.AttachedBlip.Sprite = (BlipSprite)500;
                    trolly.AttachedBlip.Scale = 0.7f;
                    trolly.AttachedBlip.Color = BlipColor.Green;
                    // Short-range blips appear on the minimap only when the player is nearby.
                    trolly.AttachedBlip.IsShortRange = true;
                    trollybliplist.Add(trolly.AttachedBlip);
                    // The blip is stored in the list first and then hidden with alpha 0. It stays
                    // invisible until other code raises its alpha through trollybliplist.
                    trolly.AttachedBlip.Alpha = 0;
                }

                if (trollyblipstring == "gold")
                {
                    trolly.AddBlip();
                    trolly.AttachedBlip.Sprite = (BlipSprite)514;
                    trolly.AttachedBlip.Scale = 0.7f;
                    trolly.AttachedBlip.Color = (BlipColor)55;
                    trolly.AttachedBlip.IsShortRange = true;
                    trollybliplist.Add(trolly.AttachedBlip);
                    trolly.AttachedBlip.Alpha = 0;
                }
            }
        }

        /// <summary>
        /// Spawns one random stack model (cash, coke or weed) frozen at pos with rotation rot, and
        /// adds it to stacklist. It writes rndstack, rndstringstack and stackblipstring as side
        /// effects, but unlike the trolley spawner it attaches no blip.
        /// </summary>
        public void stackrandspawner(Vector3 pos, Vector3 rot)
        {
            // The upper bound of 4 is exclusive, so the result is 1, 2 or 3, covering the three
            // branches below.
            rndstack = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 4);
            if(rndstack == 1)
            {
                rndstringstack = "h4_prop_h4_cash_stack_01a";
                stackblipstring = "cash";
            }

            if (rndstack == 2)
            {
                rndstringstack = "h4_prop_h4_coke_stack_01a";
                stackblipstring = "cocaine";
            }

            if (rndstack == 3)
            {
                rndstringstack = "h4_prop_h4_weed_stack_01a";
                stackblipstring = "cocaine";
            }

            Model stackmodel = new Model(rndstringstack);
            stackmodel.Request(10000);
            // If the model cannot be resolved, no stack is created, stacklist is unchanged, and
            // that slot stays empty.
            if (stackmodel.IsValid && stackmodel.IsInCdImage)
            {
                while (!stackmodel.IsLoaded) Script.Wait(50); // wait for the model to load
                Prop stack = World.CreatePropNoOffset(stackmodel, pos, true);
                stack.Rotation = rot;
                stack.IsPositionFrozen = true;
                stack.IsCollisionEnabled = true;
                stacklist.Add(stack);
            }
        }
        #endregion

        #region SCALEFORMS

        /// <summary>
        /// Runs the mission-passed screen as a state machine on missionpassedscreen. Stage 1 sets
        /// up audio, control and movies, stage 2 builds the same stat wall on MISSIONPASSED,
        /// MISSIONPASSED2 and MISSIONPASSED3, and stage 3 keeps it running for 15 seconds before
        /// tearing everything down. Each call runs at most one stage, so it must be called every
        /// tick after missionpassedscreen has been set to 1.
        /// </summary>
        private void missionpassedscale2()
        {
            switch (missionpassedscreen)
            {
                case 1:
                    // Other code can read scaleformshowing to tell that the celebration is on
                    // screen; stage 3 clears it again.
                    scaleformshowing = true;
                    Function.Call((Hash)0xA328A24AAA6B7FDC, 1f);
                    Function.Call((Hash)0xDFC252D8A3E15AB7, false);
                    // Player control stays off from here until the teardown in stage 3 turns it
                    // back on.
                    Game.Player.CanControlCharacter = false;
                    Audio.SetAudioFlag((AudioFlags)25, true);
                    // Deleting before requesting means that starting this sequence again begins
                    // from freshly loaded movies.
                    DeleteMissionPassScaleform();
                    RequestMissionPassScaleform();
                    // This blocks the whole script for 500 ms, so nothing else in this script runs
                    // during the wait.
                    Script.Wait(500);
                    Function.Call(Hash.START_AUDIO_SCENE, "CREATOR_SCENES_AMBIENCE");
                    Function.Call(Hash.START_AUDIO_SCENE, "MP_LEADERBOARD_SCENE");
                    // The bank is released and then requested again, so the request always starts
                    // a new load even if the bank was left loaded earlier.
                    Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "HUD_321_GO");
                    Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "HUD_321_GO", false, -1);
                    HudandRadar(false, false);
                    missionpassedscreen = 2;
                    break;


                case 2: //SCRIPT STILL RUNNING
                    // CLEANUP clears any wall left over from an earlier showing before
                    // CREATE_STAT_WALL starts a new one on the black background.
                    CallFunction(MISSIONPASSED, "CLEANUP", "CELEB_HEIST");
                    CallFunction(MISSIONPASSED2, "CLEANUP", "CELEB_HEIST");
                    CallFunction(MISSIONPASSED3, "CLEANUP", "CELEB_HEIST");
                    CallFunction(MISSIONPASSED, "CREATE_STAT_WALL", "CELEB_HEIST", "HUD_COLOUR_BLACK");
                    CallFunction(MISSIONPASSED2, "CREATE_STAT_WALL", "CELEB_HEIST", "HUD_COLOUR_BLACK");
                    CallFunction(MISSIONPASSED3, "CREATE_STAT_WALL", "CELEB_HEIST", "HUD_COLOUR_BLACK");


                    // The three movies receive identical calls in the same order. Any change to
                    // the wall's content must be made on all three calls, or the layers will no
                    // longer match.
                    CallFunction(MISSIONPASSED, "ADD_MISSION_RESULT_TO_WALL", "CELEB_HEIST", "LOST MC CLUBHOUSE HEIST", "PASSED", "", true, true, true);
                    CallFunction(MISSIONPASSED2, "ADD_MISSION_RESULT_TO_WALL", "CELEB_HEIST", "LOST MC CLUBHOUSE HEIST", "PASSED", "", true, true, true);
                    CallFunction(MISSIONPASSED3, "ADD_MISSION_RESULT_TO_WALL", "CELEB_HEIST", "LOST MC CLUBHOUSE HEIST", "PASSED", "", true, true, true);

                    // Each PAUSE sits between wall elements, so the mission result, the cash
                    // summary and the background come in one after another.
                    CallFunction(MISSIONPASSED, "PAUSE", "CELEB_HEIST", 2);
                    CallFunction(MISSIONPASSED2, "PAUSE", "CELEB_HEIST", 2);
                    CallFunction(MISSIONPASSED3, "PAUSE", "CELEB_HEIST", 2);


                    CallFunction(MISSIONPASSED, "ADD_STAT_TABLE_TO_WALL", "CELEB_HEIST", "CELEB_PSCORE");
                    CallFunction(MISSIONPASSED2, "ADD_STAT_TABLE_TO_WALL", "CELEB_HEIST", "CELEB_PSCORE");
                    CallFunction(MISSIONPASSED3, "ADD_STAT_TABLE_TO_WALL", "CELEB_HEIST", "CELEB_PSCORE");

                    CallFunction(MISSIONPASSED, "CREATE_INCREMENTAL_CASH_ANIMATION", "CELEB_HEIST", "SUMMARY");
                    CallFunction(MISSIONPASSED2, "CREATE_INCREMENTAL_CASH_ANIMATION", "CELEB_HEIST", "SUMMARY");
                    CallFunction(MISSIONPASSED3, "CREATE_INCREMENTAL_CASH_ANIMATION", "CELEB_HEIST", "SUMMARY");

                    // The cash counter animates from 0 up to the value of take, labelled as total
                    // cash earned.
                    CallFunction(MISSIONPASSED, "ADD_INCREMENTAL_CASH_WON_STEP", "CELEB_HEIST", "SUMMARY", 0, take, "TOTAL CASH EARNED", "", "", "", 3, 3);
                    CallFunction(MISSIONPASSED2, "ADD_INCREMENTAL_CASH_WON_STEP", "CELEB_HEIST", "SUMMARY", 0, take, "TOTAL CASH EARNED", "", "", "", 3, 3);
                    CallFunction(MISSIONPASSED3, "ADD_INCREMENTAL_CASH_WON_STEP", "CELEB_HEIST", "SUMMARY", 0, take, "TOTAL CASH EARNED", "", "", "", 3, 3);

                    CallFunction(MISSIONPASSED, "ADD_INCREMENTAL_CASH_ANIMATION_TO_WALL", "CELEB_HEIST", "SUMMARY");
                    CallFunction(MISSIONPASSED2, "ADD_INCREMENTAL_CASH_ANIMATION_TO_WALL", "CELEB_HEIST", "SUMMARY");
                    CallFunction(MISSIONPASSED3, "ADD_INCREMENTAL_CASH_ANIMATION_TO_WALL", "CELEB_HEIST", "SUMMARY");

                    CallFunction(MISSIONPASSED, "PAUSE", "CELEB_HEIST", 2);
                    CallFunction(MISSIONPASSED2, "PAUSE", "CELEB_HEIST", 2);
                    CallFunction(MISSIONPASSED3, "PAUSE", "CELEB_HEIST", 2);

                    CallFunction(MISSIONPASSED, "ADD_BACKGROUND_TO_WALL", "CELEB_HEIST", 75, 0);
                    CallFunction(MISSIONPASSED2, "ADD_BACKGROUND_TO_WALL", "CELEB_HEIST", 75, 0);
                    CallFunction(MISSIONPASSED3, "ADD_BACKGROUND_TO_WALL", "CELEB_HEIST", 75, 0);

                    CallFunction(MISSIONPASSED, "SHOW_STAT_WALL", "CELEB_HEIST");
                    CallFunction(MISSIONPASSED2, "SHOW_STAT_WALL", "CELEB_HEIST");
                    CallFunction(MISSIONPASSED3, "SHOW_STAT_WALL", "CELEB_HEIST");

                    // Sets the deadline 15000 ms of game time from now; stage 3 shows the wall
                    // until Game.GameTime passes it.
                    ShardTimer = Game.GameTime + 15000;
                    PlayAnimPostFX("HeistCelebPass", 0, true);
                    missionpassedscreen = 3;
                    break;

                case 3:
                    // MissionCelebrate is called on every tick of this stage, including the tick
                    // on which the timeout ends it.
                    MissionCelebrate(MISSIONPASSED, MISSIONPASSED2, MISSIONPASSED3);                    
                    // The comparison is strict, so teardown happens on the first tick after the
                    // deadline, about 15 seconds after SHOW_STAT_WALL.
                    if (Game.GameTime >  ShardTimer)
                    {
                        scaleformshowing = false;
                        StopAllAnimPostFX();
                        // Restores what stage 1 turned off (HUD, radar, player control), releases
                        // the audio bank and deletes the movies.
                        HudandRadar(true, true);
                        Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, "HUD_321_GO");
                        Function.Call(Hash.STOP_AUDIO_SCENES);
                        DeleteMissionPassScaleform();
                        ShardTimer = 0;
                        Game.Player.CanControlCharacter = true;
                        Function.Call((Hash)0xEFACC8AEF94430D5, 1f);
                        Function.Call((Hash)0xDFC252D8A3E15AB7, true);
                        // -1 matches no case, so later calls do nothing until missionpassedscreen
                        // is set back to 1.
                        missionpassedscreen = -1;
                        }
                    break;
            }
        }

        #endregion
        #region TASKS AND CHECKS

        #region RELATIONSHIPS
        /// <summary>
        /// Three overloads pass the relationship and the two group identifiers straight to the
        /// native, so the caller can hold group ids as a Hash, a ulong or an int. The native is
        /// called the same way in each, so only the type of the group ids differs.
        /// </summary>
        public static void SetRelationshipBetweenGroups(Relationship relationship, Hash group1, Hash group2) => Function.Call(Hash.SET_RELATIONSHIP_BETWEEN_GROUPS, relationship, group1, group2);
        public static void SetRelationshipBetweenGroups(Relationship relationship, ulong group1, ulong group2) => Function.Call(Hash.SET_RELATIONSHIP_BETWEEN_GROUPS, relationship, group1, group2);
        public static void SetRelationshipBetweenGroups(Relationship relationship, int group1, int group2) => Function.Call(Hash.SET_RELATIONSHIP_BETWEEN_GROUPS, relationship, group1, group2);
        #endregion

        #region Misc Functions

        #region SHARD OF GLASS FUNCTIONS (MISSION START)
        /// <summary>
        /// Stores the movie handle returned by the request in ShardMissionStartPass. The movie may
        /// still be loading, and Shard_In, Shard_Out and DrawShard all use this handle.
        /// </summary>
        public void RequestShard() => ShardMissionStartPass = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE, "MIDSIZED_MESSAGE");

        public unsafe void DeleteShard()
        {
            // The movie is only released if it has loaded, so calling this before RequestShard or
            // twice in a row has no effect. The native takes the handle by pointer.
            if (Function.Call<bool>(Hash.HAS_SCALEFORM_MOVIE_LOADED, ShardMissionStartPass))
            {
                // The handle is copied into a local because the native needs its address, and a
                // class field cannot be addressed without pinning. ShardMissionStartPass itself
                // still holds the old handle after the release.
                int shard = ShardMissionStartPass;
                Function.Call<int>(Hash.SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED, &shard);
            }
        }

        /// <summary>
        /// Runs the start-message shard as a state machine on drawShardSwitch, drawing the movie on
        /// every call while ShardActive is true. Timeline after the message appears: about 3 s in
        /// case 11, one tick in case 20, about 3 s in case 21, then the out animation followed by
        /// about 1 s before the switch reaches -1. The two strings are used only on the tick that
        /// runs case 10.
        /// </summary>
        public void DrawShardMethod(string ShardTop, string ShardDescription)
        {
            if (ShardActive)
            {
                // Drawing happens before the switch and also after the sequence ends at -1. The
                // movie keeps being drawn for as long as ShardActive remains true.
                DrawShard();

                switch (drawShardSwitch)
                {
                    case 0:
                        // Case 0 only moves to 10, so the message appears one tick after the
                        // sequence is started.
                        drawShardSwitch = 10;
                        break;
                    case 10:
                        Shard_In(ShardTop, ShardDescription);
                        shardtimer = Game.GameTime + 3000;
                        drawShardSwitch = 11;
                        break;

                    case 11:
                        if(Game.GameTime > shardtimer)
                        {
                            shardtimer = 0;
                            // Case 20 overwrites this deadline on the next tick, so the 3 s wait
                            // that comes before Shard_Out starts from case 20.
                            shardtimer = Game.GameTime + 3000;
                            drawShardSwitch = 20;
                        }
                        break;

                    case 20:
                        shardtimer = Game.GameTime + 3000;
                        drawShardSwitch = 21;
                        break;

                    case 21:
                        if (Game.GameTime > shardtimer)
                        {
                            Shard_Out();
                            drawShardSwitch = 22;
                        }
                        break;

                    case 22:
                        shardtimer = Game.GameTime + 1000;
                        drawShardSwitch = 23;
                        break;

                    case 23:
                        if (Game.GameTime > shardtimer)
                        {
                            // -1 matches no case, so the sequence stops advancing until
                            // drawShardSwitch is set to 0 or 10 again.
                            drawShardSwitch = -1;
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// Starts the shard's exit animation. Any arguments BEGIN_SCALEFORM_MOVIE_METHOD receives
        /// go to the named movie method in the order they are pushed, here an int followed by a
        /// float, and END sends the call. The disappear sound plays at the same moment.
        /// </summary>
        public void Shard_Out()
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, ShardMissionStartPass, "SHARD_ANIM_OUT");
            ScaleformINT(18);
            ScaleformFLOAT(0.33f);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
            // A sound id of -1 plays the sound without reserving an id, so it cannot be stopped
            // later.
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Shard_Disappear", "GTAO_FM_Events_Soundset", true);
        }

        /// <summary>
        /// Shows the title and description on the shard movie and plays the appear sound. The
        /// arguments are pushed in a fixed order: the two strings, an int, then two bools. The
        /// movie method expects this order, so it must not change.
        /// </summary>
        public void Shard_In(string ShardName, string ShardDescription)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, ShardMissionStartPass, "SHOW_SHARD_MIDSIZED_MESSAGE");
            // A null title or description is sent as an empty string, so the movie always receives
            // all of its arguments.
            ScaleformSTRING(ShardName ?? "");
            ScaleformSTRING(ShardDescription ?? "");
            ScaleformINT(2);
            ScaleformBOOL(false);
            ScaleformBOOL(true);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Shard_Appear", "GTAO_FM_Events_Soundset", true);
        }

        /// <summary>
        /// Has to be called on every frame the shard should be visible, because a drawn scaleform
        /// lasts for that frame only. White at full alpha draws the movie without a tint.
        /// </summary>
        public void DrawShard()
        {
            Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, ShardMissionStartPass, 255, 255, 255, 255);
        }

        /// <summary>
        /// Requests the full list of map IPL names in one go. Requesting a name has no effect on
        /// the map until the game has streamed it in.
        /// </summary>
        public static void LoadNorthYankton() // loads IPL groups
        {
            Function.Call(Hash.REQUEST_IPL, "prologue01");
            Function.Call(Hash.REQUEST_IPL, "prologue01c");
            Function.Call(Hash.REQUEST_IPL, "prologue01d");
            Function.Call(Hash.REQUEST_IPL, "prologue01e");
            Function.Call(Hash.REQUEST_IPL, "prologue01e");
            Function.Call(Hash.REQUEST_IPL, "prologue01f");
            Function.Call(Hash.REQUEST_IPL, "prologue01g");
            Function.Call(Hash.REQUEST_IPL, "prologue01h");
            Function.Call(Hash.REQUEST_IPL, "prologue01i");
            Function.Call(Hash.REQUEST_IPL, "prologue01j");
            Function.Call(Hash.REQUEST_IPL, "prologue01k");
            Function.Call(Hash.REQUEST_IPL, "prologue01z");
            Function.Call(Hash.REQUEST_IPL, "prologue02");
            Function.Call(Hash.REQUEST_IPL, "prologue03");
            Function.Call(Hash.REQUEST_IPL, "prologue03b");
            Function.Call(Hash.REQUEST_IPL, "prologue03_grv_dug");
            Function.Call(Hash.REQUEST_IPL, "prologue_grv_torch");
            Function.Call(Hash.REQUEST_IPL, "prologue04");
            Function.Call(Hash.REQUEST_IPL, "prologue04b");
            Function.Call(Hash.REQUEST_IPL, "prologue04_cover");
            Function.Call(Hash.REQUEST_IPL, "des_protree_end");
            Function.Call(Hash.REQUEST_IPL, "des_protree_start");
            Function.Call(Hash.REQUEST_IPL, "prologue05");
            Function.Call(Hash.REQUEST_IPL, "prologue05b");
            Function.Call(Hash.REQUEST_IPL, "prologue06");
            Function.Call(Hash.REQUEST_IPL, "prologue06b");
            Function.Call(Hash.REQUEST_IPL, "prologue06_int");
            Function.Call(Hash.REQUEST_IPL, "prologue06_pannel");
            Function.Call(Hash.REQUEST_IPL, "plg_occl_00");
            Function.Call(Hash.REQUEST_IPL, "prologue_occl");
            Function.Call(Hash.REQUEST_IPL, "prologuerd");
            Function.Call(Hash.REQUEST_IPL, "prologuerdb");
            // Switches the minimap to its prologue mode so that it matches the IPLs requested
            // above.
            Function.Call(Hash.SET_MINIMAP_IN_PROLOGUE, true);
        }
        #endregion

        #endregion
        #endregion
    }
}
