// Stand-in of the script host's entity types (ScriptHookVDotNet API v3) and of the game's entities:
// plain objects holding the state the mod sets and reads back.
using System;
using System.Collections.Generic;
using GTA.Math;

namespace GTA
{
	public abstract class Entity
	{
		Vector3 position;
		Entity parent;
		Vector3 attachOffset;
		bool deleted;
		Blip blip;

		internal Entity(Model model, Vector3 position, float heading)
		{
			Handle = World.NextHandle();
			Model = model;
			this.position = position;
			Rotation = new Vector3(0f, 0f, heading);
			IsVisible = true;
			IsCollisionEnabled = true;
			Health = 200;
			World.Entities.Add(this);
		}

		public int Handle { get; }

		public Model Model { get; }

		public Vector3 Position
		{
			get { return parent != null ? parent.Position + attachOffset : position; }
			set
			{
				parent = null;
				position = value;
			}
		}

		public Vector3 Rotation { get; set; }

		public float Heading
		{
			get { return Rotation.Z; }
			set { Rotation = new Vector3(Rotation.X, Rotation.Y, value); }
		}

		public bool IsVisible { get; set; }

		public bool IsPositionFrozen { get; set; }

		public bool IsCollisionEnabled { get; set; }

		public bool IsInvincible { get; set; }

		public int Health { get; set; }

		public bool IsAlive => Health > 0;

		public bool IsDead => !IsAlive;

		public Blip AttachedBlip => blip != null && blip.Exists() ? blip : null;

		public bool Exists()
		{
			return !deleted;
		}

		public void Delete()
		{
			deleted = true;
			World.Entities.Remove(this);
			blip?.Delete();
		}

		/// <summary>
		/// Does nothing in this stub. In ScriptHookVDotNet it lets the game clean the entity up.
		/// </summary>
		public void MarkAsNoLongerNeeded()
		{
		}

		public Blip AddBlip()
		{
			blip = new Blip();
			return blip;
		}

		/// <summary>A point given in this entity's frame: X to its right, Y ahead, Z up.</summary>
		public Vector3 GetOffsetPosition(Vector3 offset)
		{
			double heading = Heading * System.Math.PI / 180.0;
			float sin = (float)System.Math.Sin(heading), cos = (float)System.Math.Cos(heading);
			return Position + new Vector3(offset.X * cos - offset.Y * sin, offset.X * sin + offset.Y * cos, offset.Z);
		}

		internal void AttachTo(Entity entity, Vector3 offset)
		{
			parent = entity;
			attachOffset = offset;
		}
	}

	public sealed class Ped : Entity
	{
		internal Ped(Model model, Vector3 position, float heading) : base(model, position, heading)
		{
			Task = new TaskInvoker(this);
			Weapons = new WeaponCollection();
		}

		/// <summary>The synchronized scene the ped was last tasked into.</summary>
		internal int SceneId;

		public TaskInvoker Task { get; }

		public WeaponCollection Weapons { get; }

		public RelationshipGroup RelationshipGroup { get; set; }

		public bool BlockPermanentEvents { get; set; }

		public bool CanBeShotInVehicle { get; set; }

		public bool CanBeDraggedOutOfVehicle { get; set; }

		public bool CanBeTargetted { get; set; }

		public float VisualFieldPeripheralRange { get; set; }

		/// <summary>No task sequence runs in the stand-in.</summary>
		public int TaskSequenceProgress => -1;

		public bool IsInCombatAgainst(Ped target)
		{
			return IsAlive && Task.FightTarget == target;
		}

		/// <summary>
		/// Only sets Health to 200 in this stub. In ScriptHookVDotNet it revives the ped in the
		/// game.
		/// </summary>
		public void Resurrect()
		{
			Health = 200;
		}
	}

	public sealed class Prop : Entity
	{
		internal Prop(Model model, Vector3 position, float heading) : base(model, position, heading)
		{
		}
	}

	public sealed class Vehicle : Entity
	{
		internal Vehicle(Model model, Vector3 position, float heading) : base(model, position, heading)
		{
		}
	}

	public sealed class TaskInvoker
	{
		readonly Ped ped;

		internal TaskInvoker(Ped ped)
		{
			this.ped = ped;
		}

		/// <summary>The name of the last task given, for the host's and tests' eyes.</summary>
		public string LastTask { get; private set; }

		internal Ped FightTarget { get; private set; }

		public void ClearAll()
		{
			LastTask = null;
			FightTarget = null;
			ped.SceneId = 0;
		}

		public void FightAgainst(Ped target)
		{
			LastTask = "FightAgainst";
			FightTarget = target;
		}

		/// <summary>
		/// Only records the task name in this stub; the library tasks the ped to walk to the point.
		/// </summary>
		public void GoStraightTo(Vector3 position, int timeout, float targetHeading, float distanceToSlide)
		{
			LastTask = "GoStraightTo";
		}
	}

	public sealed class Blip
	{
		bool deleted;

		internal Blip(int handle)
		{
			Handle = handle;
			deleted = true;
		}

		internal Blip()
		{
			Handle = World.NextHandle();
			World.Blips.Add(this);
		}

		public int Handle { get; }

		public string Name { get; set; }

		public BlipSprite Sprite { get; set; }

		public BlipColor Color { get; set; }

		public float Scale { get; set; }

		public bool IsShortRange { get; set; }

		public int Alpha { get; set; } = 255;

		public bool ShowRoute { get; set; }

		public bool Exists()
		{
			return !deleted;
		}

		public void Delete()
		{
			deleted = true;
			World.Blips.Remove(this);
		}
	}

	public sealed class Camera
	{
		internal Camera(Vector3 position, Vector3 rotation)
		{
			Position = position;
			Rotation = rotation;
		}

		public Vector3 Position { get; set; }

		public Vector3 Rotation { get; set; }

		public void PointAt(Vector3 target)
		{
			Rotation = new Vector3(Rotation.X, Rotation.Y, (target - Position).ToHeading());
		}

		/// <summary>
		/// An empty body in this stub. In ScriptHookVDotNet it destroys the script camera.
		/// </summary>
		public void Delete()
		{
		}
	}

	public struct Model
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public Model(int hash)
		{
			Hash = hash;
		}

		public Model(string name) : this(Game.GenerateHash(name))
		{
			names[Hash] = name;
		}

		public Model(PedHash hash) : this((int)hash)
		{
		}

		public Model(VehicleHash hash) : this((int)hash)
		{
		}

		public int Hash { get; }

		/// <summary>Every model is in the stand-in's CD image and loads at once.</summary>
		public bool IsValid => Hash != 0;

		public bool IsInCdImage => IsValid;

		public bool IsLoaded => IsValid;

		/// <summary>
		/// Returns at once without requesting anything. In ScriptHookVDotNet the model is requested
		/// and waited on for up to timeout milliseconds.
		/// </summary>
		public bool Request(int timeout)
		{
			return IsLoaded;
		}

		public void MarkAsNoLongerNeeded()
		{
		}

		public static implicit operator Model(int hash) => new Model(hash);
		public static implicit operator Model(string name) => new Model(name);
		public static implicit operator Model(PedHash hash) => new Model(hash);
		public static implicit operator Model(VehicleHash hash) => new Model(hash);

		public static bool operator ==(Model left, Model right) => left.Hash == right.Hash;
		public static bool operator !=(Model left, Model right) => left.Hash != right.Hash;

		public override bool Equals(object obj)
		{
			return obj is Model model && model.Hash == Hash;
		}

		public override int GetHashCode()
		{
			return Hash;
		}

		public override string ToString()
		{
			string name;
			return names.TryGetValue(Hash, out name) ? name : "0x" + Hash.ToString("X8");
		}
	}

	public sealed class Weapon
	{
		internal Weapon(WeaponHash hash)
		{
			Hash = hash;
		}

		public WeaponHash Hash { get; }
	}

	public sealed class WeaponCollection
	{
		readonly Dictionary<WeaponHash, Weapon> weapons = new Dictionary<WeaponHash, Weapon>();

		public Weapon Current { get; private set; } = new Weapon(WeaponHash.Unarmed);

		public Weapon Give(WeaponHash hash, int ammoCount, bool equipNow, bool isAmmoLoaded)
		{
			Weapon weapon;
			if (!weapons.TryGetValue(hash, out weapon))
			{
				weapons[hash] = weapon = new Weapon(hash);
			}
			if (equipNow)
			{
				Current = weapon;
			}
			return weapon;
		}

		public bool HasWeapon(WeaponHash hash)
		{
			return weapons.ContainsKey(hash);
		}

		public bool Select(WeaponHash hash)
		{
			Weapon weapon;
			if (weapons.TryGetValue(hash, out weapon))
			{
				Current = weapon;
			}
			return weapon != null;
		}

		public void Remove(WeaponHash hash)
		{
			weapons.Remove(hash);
			if (Current.Hash == hash)
			{
				Current = new Weapon(WeaponHash.Unarmed);
			}
		}

		public void RemoveAll()
		{
			weapons.Clear();
			Current = new Weapon(WeaponHash.Unarmed);
		}
	}

	public struct RelationshipGroup
	{
		public RelationshipGroup(int hash)
		{
			Hash = hash;
		}

		public int Hash { get; }

		public static implicit operator RelationshipGroup(int hash) => new RelationshipGroup(hash);
		public static implicit operator RelationshipGroup(string name) => new RelationshipGroup(Game.GenerateHash(name));

		/// <summary>The stand-in keeps no relations between groups: nothing in the mod reads them back.</summary>
		public void SetRelationshipBetweenGroups(RelationshipGroup targetGroup, Relationship relationship, bool bidirectionally)
		{
		}
	}

	public sealed class Player
	{
		internal Player(Ped character)
		{
			Character = character;
		}

		public Ped Character { get; }

		public int Money { get; set; }

		public int WantedLevel { get; set; }

		public bool CanControlCharacter { get; set; } = true;
	}
}
