/*
 * Builds an on-screen mission title card and spawns tracked world entities. `wallcreator` is a
 * state machine that the caller must invoke repeatedly. Each call advances `MissionStartswitch1`
 * through loading, hiding the HUD, building a stat wall on three scaleform movies, and two timed
 * display phases, then parks at -1. The `RequestModel` overloads load models for the spawn helpers
 * `carcreate`, `enemycarcreate` and `pedcreate`, blocking until the model is loaded. The blip,
 * prop, car and ped helpers add what they create to `bliplist`, `proplist`, `carlist`,
 * `enemycarlist` or `pedlist` so other code can find them later.
 */
using System.Drawing;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.UI;
using GTA.Native;

namespace Name 
{
    public partial class MAIN : Script
    {
        public void wallcreator(string text, string walltype, string wallcolour, string uptoptext)
        {
            // Each call runs one step and returns, so a full sequence needs many calls.
            // `MissionStartswitch1` must be set to 0 to start it. Once it reaches -1, no case
            // matches and further calls do nothing until it is reset.
            switch (MissionStartswitch1)
            {
                // The first step loads the movies and then deletes them, so the next step requests
                // them afresh.
                case 0:
                    RequestMissionPassScaleform();
                    DeleteMissionPassScaleform();
                    MissionStartswitch1 = 1;
                    break;
                // Hides the HUD and radar for the whole card; step 4 restores them.
                case 1:
                    RequestMissionPassScaleform();
                    HudandRadar(false, false);
                    MissionStartswitch1 = 2;
                    break;
                // Every method below is sent identically to all three movie handles, so a change
                // to one block usually needs the same change in its two siblings. CLEANUP runs
                // first to clear any earlier wall before a new one is built.
                case 2:
                    RequestMissionPassScaleform();
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED, "CLEANUP");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED2, "CLEANUP");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED3, "CLEANUP");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);

                    // CREATE_STAT_WALL takes the shared "intro" id plus `wallcolour`. The later
                    // ADD_INTRO_TO_WALL and SHOW_STAT_WALL calls must pass the same "intro" id to
                    // address this wall.
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED, "CREATE_STAT_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, wallcolour);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED2, "CREATE_STAT_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, wallcolour);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED3, "CREATE_STAT_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, wallcolour);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);

                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED, "ADD_INTRO_TO_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, walltype);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    // The stored `MissionStartstring` wins whenever it is not null; the `text`
                    // argument is only used when it is null.
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, MissionStartstring ?? text);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, uptoptext);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    // `uptoptext` is passed as two consecutive string parameters in each
                    // ADD_INTRO_TO_WALL call.
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, uptoptext);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED2, "ADD_INTRO_TO_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, walltype);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, MissionStartstring ?? text);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, uptoptext);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, uptoptext);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED3, "ADD_INTRO_TO_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, walltype);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, MissionStartstring ?? text);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, uptoptext);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, uptoptext);
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);

                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED, "ADD_BACKGROUND_TO_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, 75);
                    Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, 1065353216);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED2, "ADD_BACKGROUND_TO_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, 75);
                    Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, 1065353216);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED3, "ADD_BACKGROUND_TO_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, 75);
                    Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, 1065353216);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);

                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED, "SHOW_STAT_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED2, "SHOW_STAT_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
                    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, MISSIONPASSED3, "SHOW_STAT_WALL");
                    Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                    Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "intro");
                    Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);

                    // `Game.GameTime` is in milliseconds. For example, if this runs at 10000,
                    // `ShardTimer` becomes 10350, and step 3 keeps drawing until a call sees a
                    // time above 10350.
                    ShardTimer = Game.GameTime + 350;
                    // All the wall-building method calls above are issued in this single step;
                    // later steps only draw and wait.
                    MissionStartswitch1 = 3;
                    break;
                case 3:
                    // Drawing must happen on every call while the card is visible, so it runs
                    // before the timer check rather than inside it.
                    MissionCelebrate(MISSIONPASSED, MISSIONPASSED2, MISSIONPASSED3);
                    if (Game.GameTime > ShardTimer)
                    {
                        // The sound plays once, at the moment the 350 ms delay expires. The timer
                        // is then pushed 5650 ms past that moment, for about 6 s in total from
                        // step 2.
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Mission_Pass_Notify", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS", true);
                        ShardTimer = Game.GameTime + 5650;
                        MissionStartswitch1 = 4;
                    }
                    break;
                case 4:
                    MissionCelebrate(MISSIONPASSED, MISSIONPASSED2, MISSIONPASSED3);
                    if (Game.GameTime > ShardTimer)
                    {
                        // After the display time runs out, the code increments `check2` and makes
                        // three native calls. It then restores the HUD and radar hidden in step 1,
                        // clears the timer and parks the machine at -1.
                        check2++;
                        Function.Call(unchecked((Hash)(-4309911509588185741L)), false);
                        Function.Call((Hash)1864505033887250523L, false);
                        Function.Call(unchecked((Hash)(-4563742946046569651L)));
                        HudandRadar(true, true);
                        ShardTimer = 0;
                        MissionStartswitch1 = -1;
                    }
                    break;
            }
        }

        /// <summary>
        /// `DRAW_SPRITE` only draws for the current frame, so this has to be called every frame for
        /// the bar to stay visible.
        /// </summary>
        private void takebarsprite() //draws a bar using the all_black_bg sprite
        {
            // `xPos` and `yPos` are the sprite's centre in screen fractions. With a width of 0.210
            // the bar spans roughly 0.745 to 0.955 horizontally.
            float xPos = 0.85f; //x position for bar (0.0 is left, 1.0 is right)
            float yPos = 0.970f; //y position for bar (0.0 is upper, 1.0 is bottom)
            Vector3 duiSprite = Function.Call<Vector3>(Hash.GET_TEXTURE_RESOLUTION, "timerbars", "all_black_bg"); //resolution of the sprite used for the bar
            float width = 0.210f; //width of the all_black_bg sprite
            float height = 0.040f; //height of the all_black_bg sprite
            float rotation = 0f; //rotation of the bar
            Color color = Color.White; //color of the bar

            // On the first call the dictionary is not yet loaded, so nothing is drawn and only the
            // request is made. Drawing starts on a later call once streaming finishes.
            if (Function.Call<bool>(Hash.HAS_STREAMED_TEXTURE_DICT_LOADED, "timerbars")) //this is so the texture will have time to load, so you won't crash the game
            {
                // The alpha is fixed at 190 of 255 rather than taken from `color`, so the bar is
                // partly transparent.
                Function.Call(Hash.DRAW_SPRITE, "timerbars", "all_black_bg", xPos, yPos, width, height, rotation, color.R, color.G, color.B, 190);
            }
            else
            {
                Function.Call(Hash.REQUEST_STREAMED_TEXTURE_DICT, "timerbars", false);
            }
        }

        /// <summary>
        /// `Request(250)` starts loading and allows 250 ms for it. If the model exists, the loop
        /// then keeps yielding in 50 ms steps until it is fully loaded, however long that takes. If
        /// the model does not exist, it is released and returned unloaded, so callers that create
        /// entities with it get null back and must check for that.
        /// </summary>
        public Model RequestModel(VehicleHash Name)
        {
            Model model = new Model(Name);
            model.Request(250);
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded) Wait(50);
                return model;
            }
            else
            {
                model.MarkAsNoLongerNeeded();
                return model;
            }
        }
        /// <summary>
        /// Same loading rule as the vehicle overload, for ped models.
        /// </summary>
        public Model RequestModel(PedHash Name)
        {
            Model model = new Model(Name);
            model.Request(250);
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded) Wait(50);
                return model;
            }
            else
            {
                model.MarkAsNoLongerNeeded();
                return model;
            }
        }
        /// <summary>
        /// Same loading rule, for a raw model hash.
        /// </summary>
        public Model RequestModel(int Name)
        {
            Model model = new Model(Name);
            model.Request(250);
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded) Wait(50);
                return model;
            }
            else
            {
                model.MarkAsNoLongerNeeded();
                return model;
            }
        }

        /// <summary>
        /// The body is the same as `RequestModel(int)`, so the two can be used interchangeably for
        /// a raw hash.
        /// </summary>
        public Model RequestModelPed(int Name)
        {
            Model model = new Model(Name);
            model.Request(250);
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded) Wait(50);
                return model;
            }
            else
            {
                model.MarkAsNoLongerNeeded();
                return model;
            }
        }

        /// <summary>
        /// `sprite` is a raw number cast straight to `BlipSprite`, so callers pick icons by numeric
        /// id. `showroute` draws a GPS route to the blip.
        /// </summary>
        public void BlipAdd(Vector3 pos, string Name, BlipColor color, int sprite, bool showroute)
        {
          var vBlip = World.CreateBlip(pos);
          vBlip.Sprite = (BlipSprite)sprite;
          vBlip.Color = color;
          vBlip.Name = Name;
          vBlip.ShowRoute = showroute;
          // Keeping every blip in `bliplist` lets other code reach all created blips later.
          bliplist.Add(vBlip);
        }

        public void propcreate(Vector3 pos, Vector3 rot, string name, bool isfrozen, bool hascollision)
        {
          // Prop models are named by string here and given up to 10 s to load before the blocking
          // loop. If the name is not a valid model, no prop is created and nothing is added to
          // `proplist`.
          Model model = new Model(name);
          model.Request(10000);
          RequestModel(name);
          if (model.IsValid && model.IsInCdImage)
         {
          while (!model.IsLoaded) Script.Wait(50);
          // The final `true` makes the prop dynamic. `pos` is used without the placement offset
          // that `CreateProp` applies.
          var Obj = World.CreatePropNoOffset(model, pos, true);
          // Rotation, freezing and collision are applied after creation, so they override the
          // prop's spawn defaults.
          Obj.Rotation = rot;
          Obj.IsPositionFrozen = isfrozen;
          Obj.IsCollisionEnabled = hascollision;
          proplist.Add(Obj);
          }
        }


        public void carcreate(Vector3 pos, Vector3 rot, bool isfrozen, bool isinvincible, VehicleHash vehiclehash)
        {
         // The vehicle spawns with heading 0 and then gets the full `rot` vector, so pitch and
         // roll can be set as well as yaw. If the model failed to load, `CreateVehicle` returns
         // null and nothing is added to `carlist`.
         var m_car = World.CreateVehicle(RequestModel(vehiclehash), pos, 0.0f);
         if (m_car != null)
         {
         m_car.Rotation = rot;
         m_car.IsInvincible = isinvincible;
         m_car.IsPositionFrozen = isfrozen;
         carlist.Add(m_car);
         }
        }

        public void enemycarcreate(Vector3 pos, float rot, bool isfrozen, bool isinvincible, VehicleHash vehiclehash)
        {
          // Unlike `carcreate`, only a yaw heading is given here, and the vehicle goes into the
          // separate `enemycarlist`.
          var m_car = World.CreateVehicle(RequestModel(vehiclehash), pos, rot);
          if (m_car != null)
          {
          m_car.IsInvincible = isinvincible;
          m_car.IsPositionFrozen = isfrozen;
          enemycarlist.Add(m_car);
          }
        }

        public void pedcreate(Vector3 pos, Vector3 rot, PedHash pedhash)
        {
            RequestModel(pedhash);
            // As with cars, the ped spawns at heading 0 and then takes the full `rot`. A null ped
            // from a failed model load is skipped.
            var ped = World.CreatePed(RequestModel(pedhash), pos, 0.0f);
            if (ped != null)
            {
                ped.Rotation = rot;
                // The ped and the player are both put in the group hashed from "TEAM". This
                // replaces whatever group the player had, and it happens again for every ped
                // spawned here.
                ped.RelationshipGroup = Game.GenerateHash("TEAM");
                Game.Player.Character.RelationshipGroup = Game.GenerateHash("TEAM");
                // Because both sides are now the same group, these two calls set that group's
                // relationship with itself to Companion, in both directions.
                ped.RelationshipGroup.SetRelationshipBetweenGroups(Game.Player.Character.RelationshipGroup, Relationship.Companion, false);
                Game.Player.Character.RelationshipGroup.SetRelationshipBetweenGroups(ped.RelationshipGroup, Relationship.Companion, false);
                // These flags keep the ped from being shot while in a vehicle, pulled out of one,
                // or targeted.
                ped.CanBeShotInVehicle = false;
                ped.CanBeDraggedOutOfVehicle = false;
                ped.CanBeTargetted = false;
                // `pedlist` collects each spawned ped so other code can find or remove them later.
                pedlist.Add(ped);
            }
        }
    }
}
