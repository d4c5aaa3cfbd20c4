using GTA.Native;

namespace LanviTec.Core
{
    /// <summary>
    /// Drawing and map helpers for the mission. The draw calls last one frame, so callers repeat
    /// them every tick.
    /// </summary>
    public static class Main
    {
        /// <summary>
        /// Draws the sprite once its texture dictionary has loaded; until then each call requests it
        /// and draws nothing.
        /// </summary>
        public static void drawSprite2(string dict, string name, float x, float y, float width, float height, int r, int g, int b, int a)
        {
            if (Function.Call<bool>(Hash.HAS_STREAMED_TEXTURE_DICT_LOADED, dict))
            {
                Function.Call(Hash.DRAW_SPRITE, dict, name, x, y, width, height, 0f, r, g, b, a);
            }
            else
            {
                Function.Call(Hash.REQUEST_STREAMED_TEXTURE_DICT, dict, false);
            }
        }

        public static void drawText2(string text, float x, float y, float scale, int r, int g, int b)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.SET_TEXT_COLOUR, r, g, b, 255);
            Function.Call(Hash.SET_TEXT_SCALE, 0.0f, scale);
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, x, y, 0);
        }

        public static void LOADIPL(string name)
        {
            Function.Call(Hash.REQUEST_IPL, name);
        }
    }
}
