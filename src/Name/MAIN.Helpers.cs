using GTA;
using GTA.Native;

namespace Name
{
    public partial class MAIN : Script
    {
        /// <summary>
        /// Shows help text for this frame only, through the looting scripts' helper.
        /// </summary>
        public static void DisplayHelpTextThisFrame(string text)
        {
            OnTheGoLooting.allgrabs.DisplayHelpTextThisFrame(text);
        }

        public static void HudandRadar(bool hud, bool radar)
        {
            Function.Call(Hash.DISPLAY_HUD, hud);
            Function.Call(Hash.DISPLAY_RADAR, radar);
        }

        public static void PlayAnimPostFX(string name, int duration, bool looped)
        {
            Function.Call(Hash.ANIMPOSTFX_PLAY, name, duration, looped);
        }

        public static void StopAllAnimPostFX()
        {
            Function.Call(Hash.ANIMPOSTFX_STOP_ALL);
        }

        /// <summary>
        /// Requests the three celebration movies the title card and the passed screen draw; each
        /// request gives a new handle.
        /// </summary>
        private void RequestMissionPassScaleform()
        {
            MISSIONPASSED = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN, "MP_CELEBRATION_BG");
            MISSIONPASSED2 = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN, "MP_CELEBRATION_FG");
            MISSIONPASSED3 = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN, "MP_CELEBRATION");
        }

        /// <summary>
        /// The native takes each movie handle by pointer.
        /// </summary>
        private unsafe void DeleteMissionPassScaleform()
        {
            int background = MISSIONPASSED, foreground = MISSIONPASSED2, celebration = MISSIONPASSED3;
            Function.Call(Hash.SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED, &background);
            Function.Call(Hash.SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED, &foreground);
            Function.Call(Hash.SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED, &celebration);
        }

        /// <summary>
        /// Draws the background, foreground and main celebration movies for one frame.
        /// </summary>
        private void MissionCelebrate(int background, int foreground, int celebration)
        {
            Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, background, 255, 255, 255, 255);
            Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, foreground, 255, 255, 255, 255);
            Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, celebration, 255, 255, 255, 255);
        }

        public static void GiveWeapon(Ped ped, WeaponHash weapon, int ammo, bool equipNow, bool isAmmoLoaded)
        {
            ped.Weapons.Give(weapon, ammo, equipNow, isAmmoLoaded);
        }

        public static void Give_Component(Ped ped, string component, WeaponHash weapon)
        {
            Function.Call(Hash.GIVE_WEAPON_COMPONENT_TO_PED, ped, (uint)weapon, Function.Call<int>(Hash.GET_HASH_KEY, component));
        }

        /// <summary>
        /// Same behaviour as the other RequestModel overloads, for a model name.
        /// </summary>
        public Model RequestModel(string Name)
        {
            return RequestModel(new Model(Name).Hash);
        }
    }
}
