/*
 * Applies one native to the player character with numbers chosen by its model, and runs a
 * handle-based native call that takes a name and a typed argument list. AddDuffelwithvariation and
 * DelDuffel pass the same native different values for each group of models. The CallFunction
 * methods open a call on a handle by name and hand the arguments to pushArgs. CallFunction then
 * just closes the call. The other three get a return handle, yield until it reports ready, and
 * read a bool, int or string from it.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Runtime.ExceptionServices;

using static GTA.Native.Function;

namespace Name
{
    public partial class MAIN : Script
    {
        /// <summary>
        /// Franklin, Michael and Trevor get the values 9 and 1 ahead of variation, and the two
        /// freemode models get 5 and 82. Any other model gets no call. The checks are separate ifs,
        /// but a model matches at most one of them.
        /// </summary>
        private void AddDuffelwithvariation(int variation)
        {
            if (Game.Player.Character.Model == PedHash.Franklin)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 9, 1, variation, 2);
            }

            if (Game.Player.Character.Model == PedHash.Michael)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 9, 1, variation, 2);
            }

            if (Game.Player.Character.Model == PedHash.Trevor)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 9, 1, variation, 2);
            }

            if (Game.Player.Character.Model == PedHash.FreemodeMale01)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 5, 82, variation, 2);

            }
            if (Game.Player.Character.Model == PedHash.FreemodeFemale01)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 5, 82, variation, 2);
            }
        }

        /// <summary>
        /// Uses the same first value per model as AddDuffelwithvariation but passes 0 for both
        /// following values, so it needs no variation input.
        /// </summary>
        private void DelDuffel()
        {
            if (Game.Player.Character.Model == PedHash.Franklin)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 9, 0, 0, 2);
            }

            if (Game.Player.Character.Model == PedHash.Michael)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 9, 0, 0, 2);
            }

            if (Game.Player.Character.Model == PedHash.Trevor)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 9, 0, 0, 2);
            }

            if (Game.Player.Character.Model == PedHash.FreemodeMale01)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 5, 0, 0, 2);

            }
            if (Game.Player.Character.Model == PedHash.FreemodeFemale01)
            {
                Call((Hash)2750315038012726912L, Game.Player.Character, 5, 0, 0, 2);
            }
        }

        
        /// <summary>
        /// Opens the call with Handle and name, pushes args in order, then closes it without
        /// reading any result, so it returns at once.
        /// </summary>
        public static void CallFunction(int Handle, string name, params object[] args)
        {
            Call(unchecked((Hash)(-656248923347195570L)), Handle, name);
            pushArgs(args);
            Call(unchecked((Hash)(-4145164815407030701L)));
        }

        public static bool CallFunctionBool(int Handle, string name, params object[] args)
        {
            Call(unchecked((Hash)(-656248923347195570L)), Handle, name);
            pushArgs(args);
            // Closing with this native, not the one in CallFunction, yields an int handle that the
            // loop below polls.
            int returned = Call<int>(unchecked((Hash)(-4248403415182673786L)));
            // Script.Yield lets the game keep running between checks. If the check never turns
            // true, this method never returns.
            while (!Call<bool>((Hash)8543320341737964758L, returned))
            {
                Script.Yield();
            }
            // Reads the result from the same handle as a bool. CallFunctionInt and
            // CallFunctionString differ from this method only in this final read.
            return Call<bool>(unchecked((Hash)(-2879348049140394143L)), returned);
        }

        public static int CallFunctionInt(int Handle, string name, params object[] args)
        {
            Call(unchecked((Hash)(-656248923347195570L)), Handle, name);
            pushArgs(args);
            int returned = Call<int>(unchecked((Hash)(-4248403415182673786L)));
            while (!Call<bool>((Hash)8543320341737964758L, returned))
            {
                Script.Yield();
            }
            return Call<int>((Hash)3307875949375152182L, returned);
        }

        public static string CallFunctionString(int Handle, string name, params object[] args)
        {
            Call(unchecked((Hash)(-656248923347195570L)), Handle, name);
            pushArgs(args);
            int returned = Call<int>(unchecked((Hash)(-4248403415182673786L)));
            while (!Call<bool>((Hash)8543320341737964758L, returned))
            {
                Script.Yield();
            }
            return Call<string>(unchecked((Hash)(-2170074752477539771L)), returned);
        }

        /// <summary>
        /// Dispatches on the exact runtime type of each argument, so arguments of types not listed
        /// here, such as long, are skipped and nothing is pushed for them.
        /// </summary>
        protected static void pushArgs(object[] args)
        {
            foreach (var arg in args)
            {
                if (arg.GetType() == typeof(int))
                {
                    Call<int>(unchecked((Hash)(-4336821193739516250L)), (int)arg);
                }
                else if (arg.GetType() == typeof(float))
                {
                    Call(unchecked((Hash)(-2983856120574135014L)), (float)arg);
                }
                else if (arg.GetType() == typeof(double))
                {
                    // Doubles are narrowed to float, so a value such as 0.1 goes through as the
                    // nearest float, not exactly.
                    Call(unchecked((Hash)(-2983856120574135014L)), (float)((double)arg));
                }
                else if (arg.GetType() == typeof(bool))
                {
                    Call(unchecked((Hash)(-4214202967555918760L)), (bool)arg);
                }
                else if (arg.GetType() == typeof(string))
                {
                    // Strings are pushed in three calls: begin with the literal "STRING", add the
                    // text, then end.
                    Call(unchecked((Hash)(-9208871647656321451L)), "STRING");
                    Call((Hash)7789129354908300458L, (string)arg);
                    Call((Hash)3904107679495919961L);
                }
                else if (arg.GetType() == typeof(char))
                {
                    // A char becomes a one-character string, so 'A' is pushed exactly like "A".
                    Call(unchecked((Hash)(-9208871647656321451L)), "STRING");
                    Call((Hash)7789129354908300458L, ((char)arg).ToString());
                    Call((Hash)3904107679495919961L);
                }
            }
        }
    }
}
