// A plain stand-in of the Unity engine: assets, loaded from the Resources folder beside the build.
// Textures are blank placeholders with a name.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AudioClip: Object
	{
		public float length;
	}

	public class TextAsset: Object
	{
		public string text;
	}

	public class Texture: Object
	{
	}

	public class Texture2D: Texture
	{
	}

	public class GUISkin: Object
	{
	}

	/// <summary>
	/// Runs as long as its sound.
	/// </summary>
	public class MovieTexture: Texture
	{
		public AudioClip audioClip;
		float time;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			if (!Engine.movies.Contains(this))
				Engine.movies.Add(this);
		}

		internal void Advance ()
		{
			if (isPlaying && (time += Time.deltaTime) >= audioClip.length)
				isPlaying = false;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// A TextAsset from path.xml or path.txt, an AudioClip from path.wav; null when there is no
		/// such file.
		/// </summary>
		public static Object Load (string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type == typeof(AudioClip))
				return File.Exists(file + ".wav") ? new AudioClip { name = path, length = WavLength(File.ReadAllBytes(file + ".wav")) } : null;
			foreach (string extension in new[] { ".xml", ".txt" })
				if (File.Exists(file + extension))
					return new TextAsset { name = path, text = File.ReadAllText(file + extension) };
			return null;
		}

		/// <summary>
		/// Seconds: the size of the "data" chunk over the byte rate in the "fmt " chunk.
		/// </summary>
		static float WavLength (byte[] wav)
		{
			int byteRate = 0;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
			{
				string chunk = Encoding.ASCII.GetString(wav, at, 4);
				if (chunk == "fmt ")
					byteRate = BitConverter.ToInt32(wav, at + 16);
				else if (chunk == "data")
					return (float)BitConverter.ToInt32(wav, at + 4) / byteRate;
			}
			return 0;
		}
	}
}
