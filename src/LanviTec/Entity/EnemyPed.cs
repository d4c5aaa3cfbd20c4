/*
 * Spawns one hostile ped with its map blip and exposes its perception, weapon and placement as
 * properties. Each perception setter stores the value and at once pushes it to the game through a
 * native call, so the ped must already exist; the constructors therefore create the ped before
 * they assign any range. IsAlerted ties the blip cone to the ped's state: an alerted ped loses the
 * cone and is ordered to fight the player, while an unalerted one shows it. Dispose deletes both
 * game objects and nulls the references, after which members that read Handle have no ped to act
 * on.
 */
using System.Linq;
using System.Threading.Tasks;
using GTA;
using GTA.UI;
using GTA.Math;
using GTA.Native;

namespace LanviTec.Entity
{
    public class EnemyPed
    {
        /// <summary>
        /// The spawned game ped; Dispose sets it to null.
        /// </summary>
        public Ped Handle;
        /// <summary>
        /// Blip added in the constructor; EnemyPool sets it to null once it has counted the ped's
        /// death.
        /// </summary>
        public Blip Blip;
        private bool _pedConeEnabled;
        /// <summary>
        /// The range fields hold the last value set, so the getters return that value rather than
        /// reading it back from the game.
        /// </summary>
        private float _seeingRange;
        private float _hearingRange;
        private float _peripheralRange;
        private bool _isAlerted;

        public bool PedConeEnabled
        {
            get { return _pedConeEnabled; }
            set
            {
                _pedConeEnabled = value;
                // The cone is toggled on the blip that the game reports as attached to the ped,
                // not through the Blip field.
                Function.Call(Hash.SET_BLIP_SHOW_CONE, Handle.AttachedBlip, value, 11);
            }
        }

        public float SeeingRange
        {
            get
            {
                return _seeingRange;
            }
            set
            {
                _seeingRange = value;
                Function.Call(Hash.SET_PED_SEEING_RANGE, Handle, value);
            }
        }

        public float HearingRange
        {
            get
            {
                return _hearingRange;
            }
            set
            {
                _hearingRange = value;
                Function.Call(Hash.SET_PED_HEARING_RANGE, Handle, value);
            }
        }

        public float PeripheralRange
        {
            get
            {
                return _peripheralRange;
            }
            set
            {
                _peripheralRange = value;
                Function.Call(Hash.SET_PED_ID_RANGE, Handle, value);
            }
        }

        public bool IsAlerted
        {
            get { return _isAlerted; }
            // Each assignment of true issues a new fight task against the player, even if the ped
            // was already alerted; EnemyPool.Update can do this on every call.
            set
            {
                _isAlerted = value;
                if (value)
                {
                    if (Blip != null)
                    {
                        // The cone is hidden while the ped is hostile, so it only shows for
                        // unalerted enemies.
                        PedConeEnabled = false;
                    }
                    if (Handle != null)
                    {
                        // Blocking permanent events keeps ambient events from replacing the fight
                        // task.
                        Handle.BlockPermanentEvents = true;
                        Handle.Task.FightAgainst(Game.Player.Character);
                    }
                }
                else
                {
                    if (Blip != null)
                    {
                        PedConeEnabled = true;
                    }
                }
            }
        }

        public bool IsDead => !Handle.IsAlive;

        public WeaponHash CurrentWeapon
        {
            get
            {
                return Handle.Weapons.Current.Hash;
            }
            set
            {
                Handle.Weapons.Select(value);
            }
        }

        public void GiveWeapon(WeaponHash weapon,int ammocount)
        {
            // Equips the weapon immediately with its ammo loaded.
            Handle.Weapons.Give(weapon, ammocount, true, true);
        }
        public Vector3 Position
        {
            get
            {
                return Handle.Position;
            }
            set
            {
                Handle.Position = value;
            }
        }
        public float Heading
        {
            get
            {
                return Handle.Heading;
            }
            set
            {
                Handle.Heading = value;
            }
        }
        public int TaskSequenceProgress => Handle.TaskSequenceProgress;
        public bool DoesExist => Handle.Exists();
        public EnemyPed(PedHash pedHash,
            Vector3 positon,
            float heading = 0.0f,
            float seeingRange = 7.0f,
            float hearingRange = 7.0f,
            float peripheralRange = 7.0f,
            float blipScale = 0.7f,
            BlipSprite blipSprite = BlipSprite.Enemy,
            BlipColor blipColor = BlipColor.Red,
            bool isShortRange = true, WeaponHash weaponHash = WeaponHash.TacticalRifle)
        {
            // The ped is created first because every later step, including the range setters, acts
            // on Handle.
            Handle = World.CreatePed(pedHash, positon, heading);
            // Puts the ped in the GOON group and sets Dislike in both directions between that
            // group and the player's group.
            Handle.RelationshipGroup = "GOON";
            Handle.RelationshipGroup.SetRelationshipBetweenGroups(Game.Player.Character.RelationshipGroup, Relationship.Dislike, false);
            Game.Player.Character.RelationshipGroup.SetRelationshipBetweenGroups(Handle.RelationshipGroup, Relationship.Dislike, false);
            Handle.BlockPermanentEvents = true;
            // Starts the ped with 10000 rounds of the chosen weapon, equipped.
            Handle.Weapons.Give(weaponHash, 10000, true, true);
            // Retries once per game tick until a blip is returned; Script.Wait(0) yields to the
            // game, so the constructor must run on a script thread and blocks there until the blip
            // exists.
            while (Blip == null)
            {
                Blip = Handle.AddBlip();
                Script.Wait(0);
            }
            Blip.Scale = blipScale;
            Blip.Sprite = blipSprite;
            Blip.Color = blipColor;
            Blip.IsShortRange = isShortRange;

            // Assigned through the properties rather than the fields so each value also reaches
            // the game.
            SeeingRange = seeingRange;
            HearingRange = hearingRange;
            PeripheralRange = peripheralRange;
            // Peripheral range is zeroed and the visual field is fixed to a span from -90 to 90
            // around the given centre angle.
            Handle.VisualFieldPeripheralRange = 0.0f;
            Function.Call(Hash.SET_PED_VISUAL_FIELD_CENTER_ANGLE, Handle, 50.5f);
            Function.Call(Hash.SET_PED_VISUAL_FIELD_MIN_ANGLE, Handle, -90.0f);
            Function.Call(Hash.SET_PED_VISUAL_FIELD_MAX_ANGLE, Handle, 90.0f);
            // New enemies start with the cone hidden.
            PedConeEnabled = false;
        }
        /// <summary>
        /// Same setup as the other constructor, but the model is given as a string instead of a
        /// hash.
        /// </summary>
        public EnemyPed(string modelID,
            Vector3 positon,
            float heading = 0.0f,
            float seeingRange = 7.0f,
            float hearingRange = 7.0f,
            float peripheralRange = 7.0f,
            float blipScale = 0.7f,
            BlipSprite blipSprite = BlipSprite.Enemy,
            BlipColor blipColor = BlipColor.Red,
            bool isShortRange = true, WeaponHash weaponHash = WeaponHash.TacticalRifle)
        {
            Handle = World.CreatePed(modelID, positon, heading);
            Handle.RelationshipGroup = "GOON";
            Handle.RelationshipGroup.SetRelationshipBetweenGroups(Game.Player.Character.RelationshipGroup, Relationship.Dislike, false);
            Game.Player.Character.RelationshipGroup.SetRelationshipBetweenGroups(Handle.RelationshipGroup, Relationship.Dislike, false);
            Handle.BlockPermanentEvents = true;
            Handle.Weapons.Give(weaponHash, 10000, true, true);
            while (Blip == null)
            {
                Blip = Handle.AddBlip();
                Script.Wait(0);
            }
            Blip.Scale = blipScale;
            Blip.Sprite = blipSprite;
            Blip.Color = blipColor;
            Blip.IsShortRange = isShortRange;

            SeeingRange = seeingRange;
            HearingRange = hearingRange;
            PeripheralRange = peripheralRange;
            Handle.VisualFieldPeripheralRange = 0.0f;
            Function.Call(Hash.SET_PED_VISUAL_FIELD_CENTER_ANGLE, Handle, 50.5f);
            Function.Call(Hash.SET_PED_VISUAL_FIELD_MIN_ANGLE, Handle, -90.0f);
            Function.Call(Hash.SET_PED_VISUAL_FIELD_MAX_ANGLE, Handle, 90.0f);
            PedConeEnabled = false;
        }

        public void Dispose()
        {
            // The ped is deleted and released before its reference is dropped; the blip is deleted
            // separately because it is held in its own field.
            Handle?.Delete();
            Handle?.MarkAsNoLongerNeeded();
            Handle = null;
            Blip?.Delete();
            Blip = null;
        }
    }
}
