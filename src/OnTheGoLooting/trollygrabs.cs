/*
 * Runs as a per-tick game script: it looks for loot trolley props near the player character and
 * passes each one to a grab routine for its loot kind, while flag-driven state machines follow the
 * loot held in the hand during a grab. TimerBar, TimerBar2 and TimerBar3 react to animation events
 * on the player. CASH_APPEAR shows handlootprop, and RELEASE_CASH_DESTROY adds an amount to
 * Name.MAIN.take and hides the prop. LeSecondBool and LeSecondBool2 play the counter sounds once
 * handlootprop comes within 0.33 of bagprop6. All these machines read the same handlootprop and
 * bagprop6. When the script is aborted, it deletes the props it tracked.
 */
using GTA;
using GTA.Native;
using GTA.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO.Compression;

namespace OnTheGoLooting
{
    partial class trollygrabs : Script 
    {

        /// <summary>
        /// This is an expression-bodied property, so it reads Game.Player.Character again on each
        /// access and follows whatever ped the player controls at that moment.
        /// </summary>
        Ped player => Game.Player.Character;

        float cashspeed = 0.5f;
        Camera cam11;
        Camera cam22;
        Camera CutsceneCam;

        private int syncscene2;
        private int syncscene;
        /// <summary>
        /// The trolley whose prompt was taken; only it advances a running grab.
        /// </summary>
        private Prop grabbedtrolly;

        int lootingcreator2c1 = 10;
        int lootingcreator2c2 = 10;
        int lootingcreator2c3 = 10;
        int lootingcreator3d1 = 10;
        int lootingcreator3d2 = 10;
        int lootingcreator3d3 = 10;
        int lootingcreatorg1 = 10;
        int lootingcreatorg2 = 10;
        int lootingcreatorg3 = 10;

        /// <summary>
        /// This gates the trolley scan in OnTick. The scan also needs mainindex to be 0.
        /// </summary>
        bool mainbool = true;

        int trollyreplacescene;
        int goldanimscene21;
        int goldanimscene22;
        int goldanimscene31;
        int goldanimscene32;

        /// <summary>
        /// Each static field holds the last prop of one trolley model found by the scan, and it is
        /// overwritten on every tick that a match is in range. The fields are static, so every
        /// instance shares them.
        /// </summary>
        public static GTA.Prop trollye;
        public static GTA.Prop trollye0;
        public static GTA.Prop trollye1;
        public static GTA.Prop trollye2;
        public static GTA.Prop trollye21;
        public static GTA.Prop trollye22;
        public static GTA.Prop trollye3;
        public static GTA.Prop trollye31;
        public static GTA.Prop trollye32;
        public static GTA.Prop trollye33;

        public static Prop trollyreplace;
        public static Prop trollyreplace2;
        public static Prop trollyreplace3;
        /// <summary>
        /// bagprop6 and handlootprop are the two props compared by every distance check in OnTick,
        /// with 0.33 as the threshold. OnAborted deletes them if they still exist.
        /// </summary>
        private Prop bagprop6;
        private Prop handlootprop;

        private float setanimagain2gold1 = 0f;
        private float setanimagaingold1 = 0f;
        private float setanimagain2gold2 = 0f;
        private float setanimagaingold2 = 0f;
        private float setanimagain2gold3 = 0f;
        private float setanimagaingold3 = 0f;

        private float setanimagain2cash1 = 0f;
        private float setanimagaincash1 = 0f;
        private float setanimagain2cash2 = 0f;
        private float setanimagaincash2 = 0f;
        private float setanimagain2cash3 = 0f;
        private float setanimagaincash3 = 0f;
        
        private float setanimagain2diamond1 = 0f;
        private float setanimagaindiamond1 = 0f;
        private float setanimagain2diamond2 = 0f;
        private float setanimagaindiamond2 = 0f;
        private float setanimagain2diamond3 = 0f;
        private float setanimagaindiamond3 = 0f;

        public static float _orbitAngle = 0.0f;

        /// <summary>
        /// Each flag turns on one event machine in OnTick. TimerBar credits MoneyAmmountTrolly,
        /// TimerBar2 credits MoneyAmmountTrolly2 and TimerBar3 credits CocaineAmmountTrolly.
        /// </summary>
        bool TimerBar = false;
        bool TimerBar2 = false;
        bool TimerBar3 = false;

        /// <summary>
        /// LeSecondBool and LeSecondBool2 turn on the machines that wait for the hand loot to reach
        /// the bag. LeSecondInt and LeSecondInt2 hold their state: 0 means waiting and 10 means
        /// done.
        /// </summary>
        bool LeSecondBool2 = false;
        bool LeSecondBool = false;
        int LeSecondInt = 0;
        int LeSecondInt2 = 0;

        /// <summary>
        /// In state 0 a machine listens for animation events. In state 10 it compares the distance
        /// between the loot and the bag. TimerBarInt3 has a handler only for state 0.
        /// </summary>
        int TimerBarInt = 0;
        int TimerBarInt2 = 0;
        int TimerBarInt3 = 0;
        int gametimer = 0;

        int exit = 0;
        int goldanimscene11 = 0;
        int goldanimscene12 = 0;
        int goldanimidle11 = 0;
        int goldanimexit11 = 0;
        int goldanimidle21 = 0;
        int goldanimexit21 = 0;

        int idle = 0;

        int cocainetrolly = 10;

        /// <summary>
        /// Props added here are deleted in OnAborted.
        /// </summary>
        private List<Prop> trollyreplacelist = new List<Prop>();
        /// <summary>
        /// Subscribes the per-frame handler and the abort cleanup. Neither handler does anything
        /// before the game raises these events.
        /// </summary>
        public trollygrabs()
        {
            Tick += OnTick;

            Aborted += OnAborted;
            
        }
        /// <summary>
        /// The blocks run in a fixed order within one tick: first-follow, TimerBar, second-follow,
        /// TimerBar2, TimerBar3, then the scan. A state set by an earlier block is therefore seen
        /// by a later block on the same tick.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            // State 0 waits until handlootprop is closer than 0.33 to bagprop6, then plays the two
            // counter sounds, hides the prop and moves to state 10. State 10 only keeps itself
            // there, so the sounds play once per arming.
            if (LeSecondBool == true) {
                switch (LeSecondInt) {
                    case 0:
                    if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                    {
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
            if (TimerBar == true) {
                switch (TimerBarInt) {
                    case 0:
                    // On CASH_APPEAR this releases the HUD_FRONTEND_CUSTOM_SOUNDSET audio bank and
                    // makes handlootprop visible.
                    if ((Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "CASH_APPEAR"))))         
                    {
                        Function.Call(Hash.RELEASE_SCRIPT_AUDIO_BANK, "HUD_FRONTEND_CUSTOM_SOUNDSET");
                        Function.Call(Hash.SET_ENTITY_VISIBLE, handlootprop, true, 0);
                    }

                    // On RELEASE_CASH_DESTROY this adds MoneyAmmountTrolly to Name.MAIN.take,
                    // plays the counter sounds and hides the hand loot.
                    if ((Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY"))))         
                    {
                        Name.MAIN.take += Name.MAIN.MoneyAmmountTrolly; 

                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        handlootprop.IsVisible = false;
                    }
                    break;

                    // When the loot is closer than 0.33, this stops the first follow machine. When
                    // it is farther, this arms the machine at state 0. At exactly 0.33 neither
                    // branch fires. For example, at 0.5 the block arms LeSecondBool. A later tick
                    // at 0.2 first lets the follow block play the sounds and set LeSecondInt to
                    // 10, and then in this same tick the block clears LeSecondBool.
                    case 10:
                    if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                    {
                        LeSecondBool = false;
                        handlootprop.IsPositionFrozen = false;
                        handlootprop.IsVisible = false;
                    }
                    // While the loot stays far from the bag, this branch sets LeSecondInt back to
                    // 0 on every tick. The follow machine stays in its waiting state until the
                    // loot gets close.
                    if (handlootprop.Position.DistanceTo(bagprop6.Position) > 0.33f)
                    {
                        LeSecondBool = true;
                        LeSecondInt = 0;
                        handlootprop.IsPositionFrozen = false;
                        handlootprop.IsVisible = false;
                    }
                    break; 
                }
            }
            // This has the same logic as the first follow machine. It is driven by LeSecondBool2,
            // which TimerBar2's state 10 arms and clears.
            if (LeSecondBool2 == true) {
                switch (LeSecondInt2) {
                    case 0:
                    if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                    {
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        handlootprop.IsVisible = false;
                        LeSecondInt2 = 10;
                    }
                    break;

                    case 10:
                    LeSecondInt2 = 10;
                    break;
                }

            }
            // This mirrors the TimerBar machine, but it credits MoneyAmmountTrolly2 and drives
            // LeSecondBool2 and LeSecondInt2.
            if (TimerBar2 == true) {
                switch (TimerBarInt2) {
                    case 0:
                    if ((Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "CASH_APPEAR"))))         
                    {
                        Function.Call(Hash.RELEASE_SCRIPT_AUDIO_BANK, "HUD_FRONTEND_CUSTOM_SOUNDSET");
                        Function.Call(Hash.SET_ENTITY_VISIBLE, handlootprop, true, 0);
                    }

                    if ((Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY"))))         
                    {
                        // This amount is separate from the TimerBar amount, so the two money
                        // machines can add different values to Name.MAIN.take.
                        Name.MAIN.take += Name.MAIN.MoneyAmmountTrolly2; 

                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        handlootprop.IsVisible = false;
                    }
                    break;

                    case 10:
                    // This follows the same threshold rule as TimerBar state 10: below 0.33 it
                    // stops following, above 0.33 it arms state 0, and at exactly 0.33 it does
                    // neither.
                    if (handlootprop.Position.DistanceTo(bagprop6.Position) < 0.33f)
                    {
                        LeSecondBool2 = false;
                        handlootprop.IsPositionFrozen = false;
                        handlootprop.IsVisible = false;
                    }
                    if (handlootprop.Position.DistanceTo(bagprop6.Position) > 0.33f)
                    {
                        LeSecondBool2 = true;
                        LeSecondInt2 = 0;
                        handlootprop.IsPositionFrozen = false;
                        handlootprop.IsVisible = false;
                    }
                    break; 
                }
            }
            // This machine only handles state 0 and credits CocaineAmmountTrolly. It has no state
            // 10, so it never arms a follow machine.
            if (TimerBar3 == true) {
                switch (TimerBarInt3) {
                    case 0:
                    if ((Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "CASH_APPEAR"))))         
                    {
                        Function.Call(Hash.RELEASE_SCRIPT_AUDIO_BANK, "HUD_FRONTEND_CUSTOM_SOUNDSET");
                        Function.Call(Hash.SET_ENTITY_VISIBLE, handlootprop, true, 0);
                    }

                    if ((Function.Call<bool>(Hash.HAS_ANIM_EVENT_FIRED, Game.Player.Character, Function.Call<int>(Hash.GET_HASH_KEY, "RELEASE_CASH_DESTROY"))))         
                    {
                        Name.MAIN.take += Name.MAIN.CocaineAmmountTrolly; 

                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_INCREASE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "REMOTE_PLYR_CASH_COUNTER_COMPLETE", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS");
                        handlootprop.IsVisible = false;
                    }
                    break;
                }
            }
            // The scan runs only while mainbool is true and mainindex is 0. Case -10 does nothing,
            // and any other value matches no case, so in both the scan is skipped.
            if (mainbool) {
                switch (mainindex) {

                    // Each block asks for props within 1.5 of the player, filtered to one model,
                    // and checks the model again on each result. For every match it stores the
                    // prop in the matching static field and then calls the grab routine. With two
                    // matches of one model, both are passed in turn and the field ends on the
                    // second.
                    case 0:

                    // The gold models 01a, 01b and 01c each pass "gold." and the
                    // ch_prop_cash_low_trolly_01 model with the same letter.
                    Prop[] gold1 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_gold_trolly_01a")});
                    if (gold1.Length > 0)
                    {
                        for (int i = 0; i < gold1.Length; i++)
                        {
                            if (gold1[i].Model == new Model("ch_prop_gold_trolly_01a"))
                            {
                                trollye = gold1[i];
                                goldtrollygrab(trollye, "gold.", "ch_prop_cash_low_trolly_01a");
                            }
                        }
                    }
                    Prop[] gold2 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_gold_trolly_01b")});
                    if (gold2.Length > 0)
                    {
                        for (int i = 0; i < gold2.Length; i++)
                        {
                            if (gold2[i].Model == new Model("ch_prop_gold_trolly_01b"))
                            {
                                trollye0 = gold2[i];
                                goldtrollygrab(trollye0, "gold.", "ch_prop_cash_low_trolly_01b");
                            }
                        }
                    }

                    Prop[] gold3 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_gold_trolly_01c")});
                    if (gold3.Length > 0)
                    {
                        for (int i = 0; i < gold3.Length; i++)
                        {
                            if (gold3[i].Model == new Model("ch_prop_gold_trolly_01c"))
                            {
                                trollye1 = gold3[i];
                                goldtrollygrab(trollye1, "gold.", "ch_prop_cash_low_trolly_01c");
                            }
                        }
                    }

                    // The cash models follow the same letter pairing, pass "cash." and go to
                    // cashtrollygrab.
                    Prop[] cash1 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_ch_cash_trolly_01a")});
                    if (cash1.Length > 0)
                    {
                        for (int i = 0; i < cash1.Length; i++)
                        {
                            if (cash1[i].Model == new Model("ch_prop_ch_cash_trolly_01a"))
                            {
                                trollye2 = cash1[i];
                                cashtrollygrab(trollye2, "cash.", "ch_prop_cash_low_trolly_01a");
                            }
                        }
                    }
                    Prop[] cash2 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_ch_cash_trolly_01b")});
                    if (cash2.Length > 0)
                    {
                        for (int i = 0; i < cash2.Length; i++)
                        {
                            if (cash2[i].Model == new Model("ch_prop_ch_cash_trolly_01b"))
                            {
                                trollye21 = cash2[i];
                                cashtrollygrab(trollye21, "cash.", "ch_prop_cash_low_trolly_01b");
                            }
                        }
                    }

                    Prop[] cash3 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_ch_cash_trolly_01c")});
                    if (cash3.Length > 0)
                    {
                        for (int i = 0; i < cash3.Length; i++)
                        {
                            if (cash3[i].Model == new Model("ch_prop_ch_cash_trolly_01c"))
                            {
                                trollye22 = cash3[i];
                                cashtrollygrab(trollye22, "cash.", "ch_prop_cash_low_trolly_01c");
                            }
                        }
                    }

                    // The diamond models pass "diamonds." to diamondtrollygrab and use the same
                    // letter-matched low-cash trolley models.
                    Prop[] diamond1 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_diamond_trolly_01a")});
                    if (diamond1.Length > 0)
                    {
                        for (int i = 0; i < diamond1.Length; i++)
                        {
                            if (diamond1[i].Model == new Model("ch_prop_diamond_trolly_01a"))
                            {
                                trollye3 = diamond1[i];
                                diamondtrollygrab(trollye3, "diamonds.", "ch_prop_cash_low_trolly_01a");
                            }
                        }
                    }
                    Prop[] diamond2 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_diamond_trolly_01b")});
                    if (diamond2.Length > 0)
                    {
                        for (int i = 0; i < diamond2.Length; i++)
                        {
                            if (diamond2[i].Model == new Model("ch_prop_diamond_trolly_01b"))
                            {
                                trollye31 = diamond2[i];
                                diamondtrollygrab(trollye31, "diamonds.", "ch_prop_cash_low_trolly_01b");
                            }
                        }
                    }

                    Prop[] diamond3 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("ch_prop_diamond_trolly_01c")});
                    if (diamond3.Length > 0)
                    {
                        for (int i = 0; i < diamond3.Length; i++)
                        {
                            if (diamond3[i].Model == new Model("ch_prop_diamond_trolly_01c"))
                            {
                                trollye32 = diamond3[i];
                                diamondtrollygrab(trollye32, "diamonds.", "ch_prop_cash_low_trolly_01c");
                            }
                        }
                    }
                    
                    // The cocaine trolley has a single model. It passes "cocaine." and
                    // hei_prop_hei_cash_trolly_03 to cocainetrollygrab.
                    Prop[] coke1 = World.GetNearbyProps(Game.Player.Character.Position, 1.5f, new Model[]{new Model("imp_prop_impexp_coke_trolly")});
                    if (coke1.Length > 0)
                    {
                        for (int i = 0; i < coke1.Length; i++)
                        {
                            if (coke1[i].Model == new Model("imp_prop_impexp_coke_trolly"))
                            {
                                trollye33 = coke1[i];
                                cocainetrollygrab(trollye33, "cocaine.", "hei_prop_hei_cash_trolly_03");
                            }
                        }
                    }
                    break; 
                    // This is a no-op state. Setting mainindex to -10 keeps the scan off while
                    // mainbool stays true.
                    case -10:
                    break;
                } 
            }
        }
        /// <summary>
        /// Cleans up when the script is aborted, deleting the replacement props and the hand and
        /// bag props.
        /// </summary>
        private void OnAborted(object sender, EventArgs e)
        {
                    if (trollyreplacelist.Count > 0)
                    {
                        // The loop runs over a ToList copy so that Remove can change
                        // trollyreplacelist without breaking the enumeration. Null entries are
                        // skipped and stay in the list.
                        foreach (var prop in trollyreplacelist.ToList())
                        {
                            if (prop != null)
                            {  
                                prop.Delete();
                                trollyreplacelist.Remove(prop);
                            }
                        }
                    }

            // Each prop is checked for null and for Exists before Delete, so a prop that was never
            // created, or is already gone, is left alone.
            if (bagprop6 != null && bagprop6.Exists())
            {
                bagprop6.Delete();
            }
            if (handlootprop != null && handlootprop.Exists())
            {
                handlootprop.Delete();
            }
        }
    }
}
