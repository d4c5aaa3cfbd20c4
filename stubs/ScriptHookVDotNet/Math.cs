// Stand-in of the script host's GTA.Math types (ScriptHookVDotNet API v3), written for this mod's callers.
using System;

namespace GTA.Math
{
	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float DistanceTo(Vector3 position)
		{
			return (position - this).Length();
		}

		public float Length()
		{
			return (float)System.Math.Sqrt(X * X + Y * Y + Z * Z);
		}

		/// <summary>The heading in degrees of this direction: 0 faces +Y, 90 faces -X.</summary>
		public float ToHeading()
		{
			return (float)((System.Math.Atan2(-X, Y) * 180.0 / System.Math.PI + 360.0) % 360.0);
		}

		public static Vector3 operator +(Vector3 left, Vector3 right)
		{
			return new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
		}

		public static Vector3 operator -(Vector3 left, Vector3 right)
		{
			return new Vector3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###}", X, Y, Z);
		}
	}

	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}
	}
}
