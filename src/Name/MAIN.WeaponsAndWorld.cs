/*
 * Collects helpers for the MAIN script: saving and restoring a ped's twelve clothing components as
 * text, loading, drawing and releasing two fullscreen scaleform movies, switching the island map
 * and its IPLs on or off, playing WAV files, equipping two preset loadouts, taking weapons away
 * and handing them back, and drawing a number on screen. State passes between methods through
 * shared fields of the partial class. CutscenePed6Comp carries outfit strings from the save method
 * to the restore method. MORGUE_LAPTOP and SECURITYCAMSCALE carry movie handles from request to
 * draw to delete, and removedWeaponsList carries weapons from RemoveAllWeaponsExceptUnarmed to
 * giveweaponsback. In each pair the first method has to run before the second.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Font = GTA.UI.Font;

namespace Name
{
    public partial class MAIN : Script
    {

        //outfit saving
        public static void SetPedOutfitCutscene_MP6(String MP, Ped NonCutscene)
        {

            // Only the key "MP_6" does anything; any other string leaves CutscenePed6Comp
            // untouched. Equals is called on MP itself, so a null MP throws instead of being
            // skipped.
            if (MP.Equals("MP_6"))
            {
                // Each entry is written as component_drawable_texture. For example, a ped wearing
                // drawable 15 with texture 2 in slot 4 yields "4_15_2". Writing indexes 0 through
                // 11 requires CutscenePed6Comp to have at least twelve slots.
                CutscenePed6Comp[0] = "0_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 0).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 0).ToString();
                CutscenePed6Comp[1] = "1_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 1).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 1).ToString();
                CutscenePed6Comp[2] = "2_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 2).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 2).ToString();
                CutscenePed6Comp[3] = "3_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 3).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 3).ToString();
                CutscenePed6Comp[4] = "4_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 4).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 4).ToString();
                CutscenePed6Comp[5] = "5_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 5).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 5).ToString();
                CutscenePed6Comp[6] = "6_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 6).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 6).ToString();
                CutscenePed6Comp[7] = "7_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 7).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 7).ToString();
                CutscenePed6Comp[8] = "8_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 8).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 8).ToString();
                CutscenePed6Comp[9] = "9_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 9).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 9).ToString();
                CutscenePed6Comp[10] = "10_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 10).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 10).ToString();
                CutscenePed6Comp[11] = "11_" + Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, NonCutscene, 11).ToString()
                                  + "_" + Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, NonCutscene, 11).ToString();
            }
        }

        /// <summary>
        /// Puts the outfit saved by SetPedOutfitCutscene_MP6 back onto the given ped. Every one of
        /// the twelve slots must already hold a string in the component_drawable_texture form, or
        /// the parsing below fails.
        /// </summary>
        public static void GetPedOutfitCutscene_MP6(String MP, Ped NonCutscene)
        {
            if (MP.Equals("MP_6"))
            {
                // Splitting on '_' gives component, drawable and texture. Element 0 is ignored
                // because each call passes its component index as a literal. For "4_15_2", temp[1]
                // is 15 and temp[2] is 2. Int32.Parse throws on a malformed entry, and the
                // exception stops every slot after it from being applied.
                String[] temp = CutscenePed6Comp[0].Split('_');
                // The trailing 1 is passed unchanged to all twelve SET_PED_COMPONENT_VARIATION
                // calls, so it comes from no saved value.
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 0, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[1].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 1, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[2].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 2, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[3].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 3, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[4].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 4, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[5].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 5, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[6].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 6, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[7].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 7, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[8].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 8, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[9].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 9, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[10].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 10, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
                temp = CutscenePed6Comp[11].Split('_');
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, NonCutscene, 11, Int32.Parse(temp[1]), Int32.Parse(temp[2]), 1);
            }
        }
        /// <summary>
        /// Forwards zoom unchanged to a native called by raw hash, with no clamping or validation
        /// here.
        /// </summary>
        private void setradarzoom(float zoom)
        {
            Function.Call((Hash)0xBD12C5EEE184C337, zoom);
        }


        /// <summary>
        /// The release native takes a pointer to the handle. C# cannot take a static field's
        /// address without fixed, so the handle is copied into a local first. Setting the field to
        /// 0 afterwards stops DRAW_MORGUE_LAPTOP from using the released handle.
        /// </summary>
        public static unsafe void DELETE_MORGUE_LAPTOP()
        {
            int securitObj = MORGUE_LAPTOP;
            Function.Call(Hash.SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED, &securitObj);
            MORGUE_LAPTOP = 0;
        }
        public static void REQUEST_MORGUE_LAPTOP()
        {
            // Yields one script tick before making the request.
            Script.Yield();
            // Stores the returned handle in MORGUE_LAPTOP for the draw and delete methods. The
            // method returns right after the call without checking whether the movie has finished
            // loading.
            MORGUE_LAPTOP = Function.Call<int>((Hash)0x65E7E78842E74CDB, "MORGUE_LAPTOP");
        }
        public static void DRAW_MORGUE_LAPTOP()
        {
            // Draw natives render for a single frame, so this has to be called every tick while
            // the movie should stay visible. The four 255 values are the RGBA tint, which is full
            // white at full opacity.
            Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, MORGUE_LAPTOP, 255, 255, 255, 255);
        }
        /// <summary>
        /// Same release pattern as DELETE_MORGUE_LAPTOP: the handle is copied into an addressable
        /// local, then the field is cleared to 0.
        /// </summary>
        public static unsafe void DELETE_SECURITY_CAM()
        {
            int securitObj = SECURITYCAMSCALE;
            Function.Call(Hash.SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED, &securitObj);
            SECURITYCAMSCALE = 0;
        }
        public static void REQUEST_SECURITY_CAM()
        {
            Script.Yield();
            // Stores the handle in SECURITYCAMSCALE, the field that DRAW_SECURITY_CAM and
            // DELETE_SECURITY_CAM read.
            SECURITYCAMSCALE = Function.Call<int>((Hash)0x65E7E78842E74CDB, "SECURITY_CAM");
        }
        public static void DRAW_SECURITY_CAM()
        {
            // Like the laptop draw, this has to be repeated each frame and draws untinted at full
            // opacity.
            Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, SECURITYCAMSCALE, 255, 255, 255, 255);
        }

        /// <summary>
        /// Passing true enables the island's scenario peds, map zones, beach music emitters and
        /// ocean settings and switches its disabled-zone list off, then requests the island IPLs.
        /// Passing false reverses each of these and removes the same IPL list. Both branches must
        /// name the same IPLs so that a load followed by an unload leaves nothing behind.
        /// </summary>
        public static void IslandLoad(bool isislandloaded)
        {
            Function.Call(Hash.SET_SCENARIO_GROUP_ENABLED, "Heist_Island_Peds", isislandloaded);
            Function.Call((Hash)0x9A9D1BA639675CF1, "HeistIsland", isislandloaded);
            Function.Call((Hash)0x5E1460624D194A38, isislandloaded);
            // The enabled-zone list gets the flag and the disabled-zone list gets its inverse, so
            // after each call exactly one of the two lists is switched on.
            Function.Call((Hash)0xF3638DAE8C4045E1, "azl_dlc_hei4_island_zones", isislandloaded, isislandloaded);
            Function.Call((Hash)0xF3638DAE8C4045E1, "AZL_DLC_Hei4_Island_Disabled_Zones", !isislandloaded, isislandloaded);
            Function.Call(Hash.SET_STATIC_EMITTER_ENABLED, "se_dlc_hei4_island_beach_party_music_new_01_left", isislandloaded);
            Function.Call(Hash.SET_STATIC_EMITTER_ENABLED, "se_dlc_hei4_island_beach_party_music_new_01_right", isislandloaded);
            Function.Call((Hash)0xF74B1FFA4A15FBEA, isislandloaded);
            Function.Call(Hash.SET_DEEP_OCEAN_SCALER, isislandloaded);   // SET_DEEP_OCEAN_SCALER
            if (!isislandloaded)
            {

                Function.Call(Hash.REMOVE_IPL, "h4_islandx");
                Function.Call(Hash.REMOVE_IPL, "h4_islandx_disc_strandedshark");
                Function.Call(Hash.REMOVE_IPL, "h4_islandx_disc_strandedshark_lod");
                Function.Call(Hash.REMOVE_IPL, "h4_islandx_disc_strandedwhale");
                Function.Call(Hash.REMOVE_IPL, "h4_islandx_disc_strandedwhale_lod");
                Function.Call(Hash.REMOVE_IPL, "h4_islandx_props");
                Function.Call(Hash.REMOVE_IPL, "h4_islandx_props_lod");
                Function.Call(Hash.REMOVE_IPL, "h4_islandx_sea_mines");

            }
            else
            {
                Function.Call(Hash.REQUEST_IPL, "h4_islandx");
                Function.Call(Hash.REQUEST_IPL, "h4_islandx_disc_strandedshark");
                Function.Call(Hash.REQUEST_IPL, "h4_islandx_disc_strandedshark_lod");
                Function.Call(Hash.REQUEST_IPL, "h4_islandx_disc_strandedwhale");
                Function.Call(Hash.REQUEST_IPL, "h4_islandx_disc_strandedwhale_lod");
                Function.Call(Hash.REQUEST_IPL, "h4_islandx_props");
                Function.Call(Hash.REQUEST_IPL, "h4_islandx_props_lod");
                Function.Call(Hash.REQUEST_IPL, "h4_islandx_sea_mines");
            }
        }

        /// <summary>
        /// The path is relative to the process working directory. Load reads the file synchronously
        /// and throws if it is missing. Play then returns at once while the sound continues, and
        /// each call creates its own SoundPlayer.
        /// </summary>
        private static void PlayWAVFile(string WAVFile)
        {
            System.Media.SoundPlayer Sound = new System.Media.SoundPlayer();
            Sound.SoundLocation = @"scripts\NorthYanktonBankHeistAssets\" + WAVFile + ".wav";
            Sound.Load();
            Sound.Play();
        }

        public void GiveStealthWeapons()
        {
            // Clearing everything first makes the loadout replace whatever the player carried
            // instead of adding to it.
            Game.Player.Character.Weapons.RemoveAll();
            // Each weapon is given first and its components follow it, and each Give_Component
            // names the weapon it attaches to. The raw-hash call after the rifle passes the same
            // count, 2030, as the GiveWeapon call.
            GiveWeapon(Game.Player.Character, WeaponHash.BullpupRifleMk2, 2030, true, true);
            Function.Call((Hash)0x2472622CE1F2D45F, Game.Player.Character, 423744068, 2030);
            Give_Component(Game.Player.Character, "COMPONENT_BULLPUPRIFLE_MK2_CLIP_ARMORPIERCING", WeaponHash.BullpupRifleMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_FLSH", WeaponHash.BullpupRifleMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_SCOPE_SMALL_MK2", WeaponHash.BullpupRifleMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_SUPP", WeaponHash.BullpupRifleMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_BP_BARREL_02", WeaponHash.BullpupRifleMk2);
            GiveWeapon(Game.Player.Character, WeaponHash.PistolMk2, 2015, true, true);
            Function.Call((Hash)0x2472622CE1F2D45F, Game.Player.Character, 3162174467u, 2015);
            Give_Component(Game.Player.Character, "COMPONENT_AT_PI_FLSH_02", WeaponHash.PistolMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_PI_RAIL", WeaponHash.PistolMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_PI_SUPP_02", WeaponHash.PistolMk2);
            Give_Component(Game.Player.Character, "COMPONENT_PISTOL_MK2_CLIP_FMJ", WeaponHash.PistolMk2);
            Give_Component(Game.Player.Character, "COMPONENT_PISTOL_MK2_CAMO_02", WeaponHash.PistolMk2);
            // The SMG has no raw-hash call after it, unlike the rifle and the pistol.
            GiveWeapon(Game.Player.Character, WeaponHash.SMG, 2100, true, true);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_FLSH", WeaponHash.SMG);
            Give_Component(Game.Player.Character, "COMPONENT_AT_SCOPE_MACRO_02", WeaponHash.SMG);
            Give_Component(Game.Player.Character, "COMPONENT_AT_PI_SUPP", WeaponHash.SMG);
            Give_Component(Game.Player.Character, "COMPONENT_SMG_CLIP_03", WeaponHash.SMG);
            // Unarmed is the only entry given with -1 ammo and false as its fifth argument; all
            // the others pass true there.
            GiveWeapon(Game.Player.Character, WeaponHash.Unarmed, -1, true, false);
            GiveWeapon(Game.Player.Character, WeaponHash.Knife, 2030, true, true);
            GiveWeapon(Game.Player.Character, WeaponHash.StunGun, 2030, true, true);
            GiveWeapon(Game.Player.Character, WeaponHash.SmokeGrenade, 5, true, true);
        }

        /// <summary>
        /// Follows the same weapon-then-components pattern as GiveStealthWeapons, but every
        /// GiveWeapon call here passes false as the fourth argument. The pump shotgun's raw-hash
        /// call passes 250 rather than 2030.
        /// </summary>
        public void GiveAggresiveWeapons()
        {
            // As in the stealth loadout, the inventory is cleared first so that only the weapons
            // listed below remain.
            Game.Player.Character.Weapons.RemoveAll();
            GiveWeapon(Game.Player.Character, WeaponHash.SpecialCarbineMk2, 2030, false, true);
            Function.Call((Hash)0x2472622CE1F2D45F, Game.Player.Character, 423744068, 2030);
            Give_Component(Game.Player.Character, "COMPONENT_SPECIALCARBINE_MK2_CLIP_ARMORPIERCING", WeaponHash.SpecialCarbineMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_FLSH", WeaponHash.SpecialCarbineMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_SCOPE_SMALL_MK2", WeaponHash.SpecialCarbineMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_SUPP", WeaponHash.SpecialCarbineMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_BP_BARREL_02", WeaponHash.SpecialCarbineMk2);
            GiveWeapon(Game.Player.Character, WeaponHash.TacticalRifle, 2030, false, true);
            GiveWeapon(Game.Player.Character, WeaponHash.PumpShotgunMk2, 2030, false, true);
            Function.Call((Hash)0x2472622CE1F2D45F, Game.Player.Character, 1923327840, 250);
            Give_Component(Game.Player.Character, "COMPONENT_PUMPSHOTGUN_MK2_CLIP_ARMORPIERCING", WeaponHash.PumpShotgunMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_FLSH", WeaponHash.PumpShotgunMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_SCOPE_SMALL_MK2", WeaponHash.PumpShotgunMk2);
            Give_Component(Game.Player.Character, "COMPONENT_AT_MUZZLE_08", WeaponHash.PumpShotgunMk2);
            GiveWeapon(Game.Player.Character, WeaponHash.CombatPDW, 2100, false, true);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_FLSH", WeaponHash.CombatPDW);
            Give_Component(Game.Player.Character, "COMPONENT_AT_SCOPE_SMALL", WeaponHash.CombatPDW);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_AFGRIP", WeaponHash.CombatPDW);
            Give_Component(Game.Player.Character, "COMPONENT_COMBATPDW_CLIP_03", WeaponHash.CombatPDW);
            GiveWeapon(Game.Player.Character, WeaponHash.AssaultShotgun, 2100, false, true);
            Give_Component(Game.Player.Character, "COMPONENT_ASSAULTSHOTGUN_CLIP_02", WeaponHash.AssaultShotgun);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_AFGRIP", WeaponHash.AssaultShotgun);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_FLSH", WeaponHash.AssaultShotgun);
            GiveWeapon(Game.Player.Character, WeaponHash.SMG, 2100, false, true);
            Give_Component(Game.Player.Character, "COMPONENT_AT_AR_FLSH", WeaponHash.SMG);
            Give_Component(Game.Player.Character, "COMPONENT_AT_SCOPE_MACRO_02", WeaponHash.SMG);
            Give_Component(Game.Player.Character, "COMPONENT_SMG_CLIP_03", WeaponHash.SMG);
            GiveWeapon(Game.Player.Character, WeaponHash.MG, 2054, false, true);
            GiveWeapon(Game.Player.Character, WeaponHash.Knife, 2030, false, true);
            GiveWeapon(Game.Player.Character, WeaponHash.StickyBomb, 5, false, true);
            GiveWeapon(Game.Player.Character, WeaponHash.PipeBomb, 5, false, true);
        }

        /// <summary>
        /// Goes through every WeaponHash enum value rather than the ped's actual inventory, so it
        /// can only find and remove weapons the enum names.
        /// </summary>
        public void RemoveAllWeaponsExceptUnarmed()
        {
            // Check if the player character is not null
            if (Game.Player.Character != null)
            {
                // Get all available WeaponHash enum values
                var weaponHashes = Enum.GetValues(typeof(WeaponHash));

                // Each removed weapon is appended to removedWeaponsList without checking for
                // duplicates, and the list is never cleared here. Calling this twice before
                // giveweaponsback records a weapon once for each call that found it.
                foreach (WeaponHash weaponHash in weaponHashes)
                {
                    // Skip unarmed weapon
                    if (weaponHash != WeaponHash.Unarmed)
                    {
                        // Check if the player has the current weapon
                        if (Game.Player.Character.Weapons.HasWeapon(weaponHash))
                        {
                            // Remove the weapon and clear its ammo
                            Game.Player.Character.Weapons.Remove(weaponHash);
                            // The ped handle and the weapon hash cast to uint are passed straight
                            // to the native, which zeroes that weapon's ammo after it has been
                            // removed.
                            Function.Call(Hash.SET_PED_AMMO, Game.Player.Character.Handle, (uint)weaponHash, 0);

                            // Store the removed weapon in the list
                            removedWeaponsList.Add(weaponHash);
                        }
                    }
                }
            }
        }

        public void ShowSubtitle(string text)
        {
            // 2500 is the display time in milliseconds.
            GTA.UI.Screen.ShowSubtitle(text, 2500);
        }

        /// <summary>
        /// Gives back each weapon recorded by RemoveAllWeaponsExceptUnarmed with 9999 ammo, however
        /// much it had before. The list is not cleared afterwards, so calling this again hands out
        /// the same weapons again.
        /// </summary>
        public void giveweaponsback()
        {
            foreach (WeaponHash weaponHash in removedWeaponsList)
            {
                // Weapons go through playerWeapons, not Game.Player.Character.Weapons, so that
                // field has to refer to the player's weapon collection when this runs.
                playerWeapons.Give(weaponHash, 9999, false, true);
            }
        }

        /// <summary>
        /// Draws money through a text label that takes it as an integer component, in colour r, g,
        /// b with alpha fixed at 255. Like other per-frame draw calls, it has to be repeated each
        /// tick to stay on screen.
        /// </summary>
        private void drawNumber(int money, float x, float y, float scale, int r, int g, int b)
        {
            // The begin, component, style and end calls have to stay in this order. Components and
            // style settings only apply to the text command that is open between BEGIN and END.
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "ESDOLLA");
            Function.Call(Hash.ADD_TEXT_COMPONENT_INTEGER, money);
            Function.Call((Hash)0x0E4C749FF9DE9CC4, money, 1);
            Function.Call(Hash.SET_TEXT_COLOUR, r, g, b, 255);
            // The width scale is fixed at 0 and only the height takes scale, so scale 0.5 passes
            // 0.0 and 0.5.
            Function.Call(Hash.SET_TEXT_SCALE, 0.0f, scale);
            // x and y are screen positions given as fractions, where 0.5, 0.5 is the centre of the
            // screen.
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, x, y, 0.1);
        }
    }
}
