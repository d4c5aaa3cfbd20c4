/*
 * Puts a duffel bag on or off the player ped and moves a scripted camera around the player or a
 * crate. CamRotate places the camera on a sphere around the player, steered by two control axes,
 * while OnTickRotateChange circles it level around a crate prop. Both keep their angles in static
 * fields, so the angles carry over between per-tick calls and are shared by every instance. Both
 * move World.RenderingCamera, which must already be set before CamRotate runs.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Drawing;
using Font = GTA.UI.Font;

namespace OnTheGoLooting
{
    internal partial class trollygrabs : Script
    {
        /// <summary>
        /// Help text has to be built in the begin, add, end order shown; passing the text as one
        /// substring shows it exactly as given.
        /// </summary>
        public static void DisplayHelpTextThisFrame(string text)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_HELP, 0, 0, 1, -1);
        }
        /// <summary>
        /// Tests the player model against five models; story characters get drawable 1 on component
        /// 9, the two freemode models get drawable 45 on component 5, and any other model is left
        /// as it is.
        /// </summary>
        private void AddDuffel()
        {
            if (Game.Player.Character.Model == PedHash.Franklin)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 9, 1, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.Michael)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 9, 1, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.Trevor)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 9, 1, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.FreemodeMale01)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 5, 45, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.FreemodeFemale01)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 5, 45, 0, 2);
            }
        }
        /// <summary>
        /// Sets drawable 0 on the same components AddDuffel uses, so the two methods must be
        /// changed together.
        /// </summary>
        private void DelDuffel()
        {
            if (Game.Player.Character.Model == PedHash.Franklin)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 9, 0, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.Michael)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 9, 0, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.Trevor)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 9, 0, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.FreemodeMale01)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 5, 0, 0, 2);
            }
            if (Game.Player.Character.Model == PedHash.FreemodeFemale01)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Game.Player.Character, 5, 0, 0, 2);
            }
        }
        public static int mainindex = -10;
        /// <summary>
        /// These angles are in degrees. The start values put the camera level with the target,
        /// _radius units along +X: with polar 0 and azimuth 90, sin(90)·cos(0) is 1 and cos(90) is
        /// 0.
        /// </summary>
        public static float _polarAngleDeg = 0f;
        public static float _azimuthAngleDeg = 90f;
        public static float _radius = 1.4f;
        //Controls the camera.
        public static void CamRotate()
        {
            float rightAxisX = Function.Call<float>(Hash.GET_DISABLED_CONTROL_NORMAL, 0, 1);
            float rightAxisY = Function.Call<float>(Hash.GET_DISABLED_CONTROL_NORMAL, 0, 2);

            // Each axis value is multiplied by 10, so full deflection moves the camera 10 degrees
            // per call; reaching 360 sets the angle back to 0.
            _polarAngleDeg += rightAxisX * 10f;
            if (_polarAngleDeg >= 360f) _polarAngleDeg = 0f;

            _azimuthAngleDeg += rightAxisY * 10f;
            if (_azimuthAngleDeg >= 360) _azimuthAngleDeg = 0;

            // The camera aims at a point 0.1 ahead of the player in the player's own frame, not at
            // the ped origin.
            var targetPos = Game.Player.Character.GetOffsetPosition(new Vector3(0, 0.1f, 0));
            var camPos = polar3DToWorld3D(targetPos, _radius, _polarAngleDeg, _azimuthAngleDeg);

            World.RenderingCamera.Position = camPos;
            // Aiming comes after the position is set, so the camera keeps facing the target as it
            // moves.
            World.RenderingCamera.PointAt(targetPos);
        }
        public static Vector3 polar3DToWorld3D(Vector3 entityPosition, float radius, float polarAngleDeg, float azimuthAngleDeg)
        {
            var polarAngleRad = polarAngleDeg * Math.PI / 180;
            var azimuthAngleRad = azimuthAngleDeg * Math.PI / 180;

            var pos = new Vector3();
            // Example: radius 1.4, polar 0 and azimuth 90 give X + 1.4, Y unchanged and Z
            // unchanged.
            pos.X = entityPosition.X + radius * (float)(Math.Sin(azimuthAngleRad) * Math.Cos(polarAngleRad));
            pos.Y = entityPosition.Y - radius * (float)(Math.Sin(azimuthAngleRad) * Math.Sin(polarAngleRad));
            // An azimuth of 0 puts the camera radius units below the target, and 180 puts it
            // above.
            pos.Z = entityPosition.Z - radius * (float)(Math.Cos(azimuthAngleRad));

            return pos;
        }
        public static void OnTickRotateChange(Prop Crate)
        {
            // Both branches need a scripted camera to move; without one the method does nothing.
            // The stick's left-right axis turns right when pushed right and left when pushed left.
            if (World.RenderingCamera != null)
                if (Game.IsControlPressed(GTA.Control.LookRightOnly) || Function.Call<float>(Hash.GET_DISABLED_CONTROL_NORMAL, 0, (int)GTA.Control.WeaponWheelLeftRight) > 0f)
                {
                    // The orbit angle changes by one degree per tick in either direction.
                    _orbitAngle = _orbitAngle + 1;
                    if (_orbitAngle >= 360f) _orbitAngle = 0;

                    var OrbitPos = RotateAround(Crate.Position, 2, _orbitAngle);
                    var targetPos = Crate.GetOffsetPosition(new Vector3(0, 0, 0.2f));
                    // Only X and Y follow the orbit at radius 2; Z is fixed 0.2 above the crate,
                    // so the camera circles at a constant height.
                    World.RenderingCamera.Position = new Vector3(OrbitPos.X, OrbitPos.Y, targetPos.Z);
                }
                else if (World.RenderingCamera != null)
                    if (Game.IsControlPressed(GTA.Control.LookLeftOnly) || Function.Call<float>(Hash.GET_DISABLED_CONTROL_NORMAL, 0, (int)GTA.Control.WeaponWheelLeftRight) < 0f)
                    {
                        _orbitAngle = _orbitAngle - 1;

                        var OrbitPos = RotateAround(Crate.Position, 2, _orbitAngle);
                        var targetPos = Crate.GetOffsetPosition(new Vector3(0, 0, 0.2f));
                        World.RenderingCamera.Position = new Vector3(OrbitPos.X, OrbitPos.Y, targetPos.Z);
                    }
        }
        public static Vector2 RotateAround(Vector3 entityPosition, float radius, float orbitAngle)
        {
            // Example: angle 90 with radius 2 gives X unchanged and Y − 2, which is a quarter turn
            // from the angle-0 point at X + 2.
            var x = entityPosition.X + radius * (float)(Math.Cos(orbitAngle * Math.PI / 180));
            var y = entityPosition.Y - radius * (float)(Math.Sin(orbitAngle * Math.PI / 180));
            var pos = new Vector2(x, y);
            return pos;
        }
    }
}
