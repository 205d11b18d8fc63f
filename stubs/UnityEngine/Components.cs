// A plain stand-in of the Unity engine: the engine's own components. The console is the speaker.
using System;

namespace UnityEngine
{
	public class Light: Component
	{
		public float intensity = 1;
		public Color color = new Color(1, 1, 1);
	}

	public class AudioSource: Component
	{
		public AudioClip clip;
		public float time;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			Console.WriteLine(name + " plays " + clip.name);
			time = 0;
			isPlaying = true;
		}

		public void Stop ()
		{
			time = 0;
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine(name + " plays " + clip.name);
		}

		internal void Advance ()
		{
			if (isPlaying && (time += Time.deltaTime) >= clip.length)
				Stop();
		}
	}

	/// <summary>
	/// A box of size around its object's position, turned with it.
	/// </summary>
	public class BoxCollider: Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Turns the ray into the box's own axes and clips it against each pair of faces.
		/// </summary>
		internal bool Raycast (Ray ray, out float distance)
		{
			Quaternion inverse = Quaternion.Inverse(transform.rotation);
			Vector3 origin = inverse * (ray.origin - transform.position), direction = inverse * ray.direction;
			float[] from = { origin.x, origin.y, origin.z }, along = { direction.x, direction.y, direction.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			float near = float.MinValue, far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float enter = (-half[axis] - from[axis]) / along[axis], exit = (half[axis] - from[axis]) / along[axis];
				near = Math.Max(near, Math.Min(enter, exit));
				far = Math.Min(far, Math.Max(enter, exit));
			}
			distance = near;
			return near <= far && far >= 0;
		}
	}

	/// <summary>
	/// Sees the whole screen with a vertical field of view of 60 degrees.
	/// </summary>
	public class Camera: Component
	{
		public static Camera main;

		void Awake ()
		{
			main = this;
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			float scale = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
			Vector3 direction = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}
}
