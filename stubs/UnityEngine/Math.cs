// A plain stand-in of the Unity engine: vectors, rotations, colours and the maths the scripts
// call. Rotations are degrees, turned about z, then x, then y; System.Numerics does the sums.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		internal static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt(Dot(a - b, a - b));
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0, 1);
		}

		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
		{
			return new Vector3(
				Mathf.SmoothDamp(current.x, target.x, ref velocity.x, smoothTime),
				Mathf.SmoothDamp(current.y, target.y, ref velocity.y, smoothTime),
				Mathf.SmoothDamp(current.z, target.z, ref velocity.z, smoothTime));
		}

		public override string ToString ()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Quaternion
	{
		Numerics.Quaternion value;

		public static Quaternion identity { get { return new Quaternion { value = Numerics.Quaternion.Identity }; } }

		public static Quaternion Euler (Vector3 degrees)
		{
			const float radians = (float)Math.PI / 180;
			return new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(degrees.y * radians, degrees.x * radians, degrees.z * radians) };
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { value = Numerics.Quaternion.Lerp(a.value, b.value, Mathf.Clamp(t, 0, 1)) };
		}

		internal static Quaternion Inverse (Quaternion rotation)
		{
			return new Quaternion { value = Numerics.Quaternion.Inverse(rotation.value) };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}

		/// <summary>
		/// Read back from where the rotation takes the forward, right and up axes; each angle in 0 to
		/// 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = this * new Vector3(0, 0, 1), right = this * new Vector3(1, 0, 0), up = this * Vector3.up;
				const double degrees = 180 / Math.PI;
				double x = Math.Asin(Math.Clamp(-forward.y, -1, 1)) * degrees, y = Math.Atan2(forward.x, forward.z) * degrees, z = Math.Atan2(right.y, up.y) * degrees;
				// Looking straight up or down, y and z turn about the same axis: all of it goes to y.
				if (Math.Abs(forward.y) > 0.9999f)
				{
					y = Math.Atan2(-right.z, right.x) * degrees;
					z = 0;
				}
				return new Vector3((float)(x + 360) % 360, (float)(y + 360) % 360, (float)(z + 360) % 360);
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public override string ToString ()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			// A zero direction divides by zero here and gives NaN components, where Unity
			// normalises it to a zero vector.
			this.direction = direction / Vector3.Distance(direction, Vector3.zero);
		}

		public Vector3 GetPoint (float distance)
		{
			return origin + direction * distance;
		}
	}

	public struct Plane
	{
		Vector3 normal;
		float distance;

		public Plane (Vector3 normal, Vector3 point)
		{
			this.normal = normal;
			distance = -Vector3.Dot(normal, point);
		}

		/// <summary>
		/// How far along the ray it meets the plane; false when it runs parallel or away.
		/// </summary>
		public bool Raycast (Ray ray, out float enter)
		{
			float facing = Vector3.Dot(ray.direction, normal);
			enter = facing == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / facing;
			return enter > 0;
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static int Clamp (int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}

		/// <summary>
		/// A critically damped spring that settles on target in about smoothTime, solved exactly
		/// over one frame.
		/// </summary>
		public static float SmoothDamp (float current, float target, ref float velocity, float smoothTime)
		{
			// Unlike Unity's, there is no maxSpeed or deltaTime argument, and smoothTime is not
			// raised to Unity's 0.0001 minimum, so 0 gives NaN.
			float omega = 2 / smoothTime, offset = current - target, decay = (float)Math.Exp(-omega * Time.deltaTime);
			float drift = (velocity + omega * offset) * Time.deltaTime;
			velocity = (velocity - omega * drift) * decay;
			return target + (offset + drift) * decay;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float Range (float min, float max)
		{
			// NextDouble stays below 1, so max itself is never returned, while Unity's float Range
			// can return it.
			return min + (float)random.NextDouble() * (max - min);
		}
	}
}
