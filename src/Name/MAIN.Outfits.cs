/*
 * Captures a ped's clothing and accessory choices into class fields and writes those fields back
 * onto a ped through game natives. Each snapshot is fifteen drawable indices plus fifteen matching
 * texture indices: twelve clothing component slots and three prop slots. saveOutfit and
 * saveOutfit3 fill the D and T fields, which setOutfit3 reads, so one of them must run before
 * setOutfit3 for it to restore anything. saveOutfit2 fills the separate DD and DT fields, which
 * nothing here reads back.
 */
using System.Windows.Forms;
using GTA;
using GTA.Native;


namespace Name {
    public partial class MAIN : Script {

        //Outfit Functions
        void setOutfit3(Ped ped) {
            // Component slots 0 to 11 use the field with the same number, so slot 7 gets drawable
            // D7 and texture T7. The trailing 1 is passed unchanged as the last native argument on
            // every call. setOutfit3 restores whatever the D and T fields currently hold, so
            // calling it before any save applies values that were never read from a ped.
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 0, D0, T0, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 1, D1, T1, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 2, D2, T2, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 3, D3, T3, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 4, D4, T4, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 5, D5, T5, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 6, D6, T6, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 7, D7, T7, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 8, D8, T8, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 9, D9, T9, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 10, D10, T10, 1);
            Function.Call(Hash.SET_PED_COMPONENT_VARIATION, ped, 11, D11, T11, 1);
            // Prop slots 0, 1 and 2 are offset by twelve in the field numbering, so prop slot 1
            // gets drawable D13 and texture T13. Prop calls go through a different native than the
            // clothing components above, so those fields must come from the prop getters, as the
            // save methods do.
            Function.Call(Hash.SET_PED_PROP_INDEX, ped, 0, D12, T12, 1);
            Function.Call(Hash.SET_PED_PROP_INDEX, ped, 1, D13, T13, 1);
            // This is the last prop slot covered; any other prop slot on the ped is left as it is.
            Function.Call(Hash.SET_PED_PROP_INDEX, ped, 2, D14, T14, 1);      
        }

        /// <summary>
        /// Overwrites all thirty D and T fields from the ped given, so a later setOutfit3 restores
        /// this ped's look onto any ped it is called with. It reads the ped's state and does not
        /// change the ped.
        /// </summary>
        void saveOutfit(Ped ped) {
            D0 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 0);
            D1 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 1);
            D2 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 2);
            D3 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 3);
            D4 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 4);
            D5 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 5);
            D6 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 6);
            D7 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 7);
            D8 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 8);
            D9 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 9);
            D10 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 10);
            D11 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 11);
            // The fields numbered 12 to 14 hold props 0 to 2 and are read with the prop getter,
            // matching how setOutfit3 applies them.
            D12 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 0);
            D13 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 1);
            D14 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 2);
            // Textures are read in a second pass after all the drawables. Order does not matter
            // here because nothing is written to the ped between reads. Each T field must pair
            // with the D field of the same number, because setOutfit3 passes them together.
            T0 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 0);
            T1 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 1);
            T2 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 2);
            T3 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 3);
            T4 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 4);
            T5 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 5);
            T6 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 6);
            T7 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 7);
            T8 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 8);
            T9 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 9);
            T10 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 10);
            T11 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 11);
            // Prop textures use their own getter, matching the fields numbered 12 to 14 above.
            T12 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 0);
            T13 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 1);
            T14 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 2);
        }

        /// <summary>
        /// Writes the same thirty values as saveOutfit but into the DD and DT fields, so it keeps a
        /// second snapshot without touching the D and T snapshot. setOutfit3 does not read these
        /// fields, so restoring this snapshot needs code that reads DD and DT.
        /// </summary>
        void saveOutfit2(Ped ped) {
            DD0 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 0);
            DD1 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 1);
            DD2 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 2);
            DD3 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 3);
            DD4 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 4);
            DD5 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 5);
            DD6 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 6);
            DD7 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 7);
            DD8 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 8);
            DD9 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 9);
            DD10 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 10);
            DD11 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 11);
            // DD12 to DD14 hold prop slots 0 to 2, following the same offset-by-twelve layout as
            // the D fields.
            DD12 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 0);
            DD13 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 1);
            DD14 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 2);
            // DT numbering matches DD numbering, so DD5 and DT5 describe the same component slot
            // 5.
            DT0 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 0);
            DT1 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 1);
            DT2 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 2);
            DT3 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 3);
            DT4 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 4);
            DT5 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 5);
            DT6 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 6);
            DT7 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 7);
            DT8 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 8);
            DT9 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 9);
            DT10 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 10);
            DT11 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 11);
            DT12 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 0);
            DT13 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 1);
            DT14 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 2);
        }

        /// <summary>
        /// Performs exactly the same reads into the same D and T fields as saveOutfit, so either
        /// one sets up what setOutfit3 applies. A call to either replaces the snapshot left by the
        /// other.
        /// </summary>
        void saveOutfit3(Ped ped) {
            D0 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 0);
            D1 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 1);
            D2 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 2);
            D3 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 3);
            D4 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 4);
            D5 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 5);
            D6 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 6);
            D7 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 7);
            D8 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 8);
            D9 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 9);
            D10 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 10);
            D11 = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, 11);
            // As in saveOutfit, props 0 to 2 go into D12 to D14.
            D12 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 0);
            D13 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 1);
            D14 = Function.Call<int>(Hash.GET_PED_PROP_INDEX, ped, 2);
            T0 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 0);
            T1 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 1);
            T2 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 2);
            T3 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 3);
            T4 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 4);
            T5 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 5);
            T6 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 6);
            T7 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 7);
            T8 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 8);
            T9 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 9);
            T10 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 10);
            T11 = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, 11);
            // Prop texture indices go into T12 to T14 to pair with D12 to D14. This keeps every
            // field that setOutfit3 reads filled by this method.
            T12 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 0);
            T13 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 1);
            T14 = Function.Call<int>(Hash.GET_PED_PROP_TEXTURE_INDEX, ped, 2);
        }

    }
}
