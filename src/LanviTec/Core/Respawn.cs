using GTA;
using GTA.Math;
using GTA.Native;

namespace LanviTec.Core
{
    /// <summary>
    /// Keeps a dead player out of the game's own hospital restart while the mission runs, and
    /// brings the player back at CustomSpawn instead.
    /// </summary>
    public static class Respawn
    {
        /// <summary>
        /// X, Y and Z are the spawn point, W the heading the player faces there.
        /// </summary>
        public static Vector4 CustomSpawn;

        /// <summary>
        /// With false the game's death restart is held off and a dead player is revived at
        /// CustomSpawn; with true the game's restart is given back. Safe to call every tick.
        /// </summary>
        public static void SetRespawnStat(bool enabled)
        {
            Function.Call(Hash.SET_FADE_OUT_AFTER_DEATH, enabled);
            Function.Call(Hash.PAUSE_DEATH_ARREST_RESTART, !enabled);
            if (!enabled && Game.Player.Character.IsDead)
            {
                // Ending the game's respawn script keeps it from moving the player to a hospital.
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "respawn_controller");
                Function.Call(Hash.IGNORE_NEXT_RESTART, true);
                Game.Player.Character.Resurrect();
                Function.Call(Hash.NETWORK_RESURRECT_LOCAL_PLAYER, CustomSpawn.X, CustomSpawn.Y, CustomSpawn.Z, CustomSpawn.W, false, false);
                Game.Player.Character.Position = new Vector3(CustomSpawn.X, CustomSpawn.Y, CustomSpawn.Z);
                Game.Player.Character.Heading = CustomSpawn.W;
                Function.Call(Hash.FORCE_GAME_STATE_PLAYING);
            }
        }
    }
}
