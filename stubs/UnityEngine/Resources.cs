// Stand-in for the Unity engine's Resources and TextAsset, written for this project from the way the game calls them.
// Assets are read from the folder Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly string[] audioExtensions = { ".wav", ".ogg", ".mp3" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (var file in Directory.GetFiles(dir))
			{
				if (Path.GetFileNameWithoutExtension(file) != name) continue;
				bool audio = Array.IndexOf(audioExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
				if (!type.IsAssignableFrom(audio ? typeof(AudioClip) : typeof(TextAsset))) continue;
				Object asset;
				if (!loaded.TryGetValue(file, out asset) || asset == null)
				{
					var data = File.ReadAllBytes(file);
					asset = audio ? (Object)new AudioClip(name, WavLength(data)) : new TextAsset { bytes = data };
					asset.name = name;
					loaded[file] = asset;
				}
				return asset;
			}
			return null;
		}

		// Length in seconds of PCM wave data (0 for empty placeholders and other formats).
		static float WavLength(byte[] d)
		{
			if (d.Length < 44 || Encoding.ASCII.GetString(d, 0, 4) != "RIFF") return 0f;
			int byteRate = BitConverter.ToInt32(d, 28);
			for (int i = 12; i + 8 <= d.Length; i += 8 + BitConverter.ToInt32(d, i + 4))
				if (Encoding.ASCII.GetString(d, i, 4) == "data") return byteRate > 0 ? BitConverter.ToInt32(d, i + 4) / (float)byteRate : 0f;
			return 0f;
		}
	}
}
