// Stand-in for Unity's Resources: reads the Resources/ folder copied beside the program.
// A "<path>.prefab" file is a prefab (plain JSON, see Prefab), a .wav file an AudioClip,
// a .mat file a plain Material and a .png file a Texture2D (blank art: nothing is drawn); any other "<path>.<ext>" file is a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object cached) && cached != null) return cached;
			string file = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(file);
			Object asset = null;
			if (File.Exists(file + ".prefab"))
			{
				asset = Prefab.FromJson(File.ReadAllText(file + ".prefab"));
			}
			else if (Directory.Exists(dir))
			{
				foreach (string f in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
				{
					if (Path.GetFileNameWithoutExtension(f) != Path.GetFileName(file)) continue;
					byte[] data = File.ReadAllBytes(f);
					string ext = Path.GetExtension(f);
					asset = ext == ".wav" ? AudioClip.FromWav(data) : ext == ".mat" ? new Material((Shader)null) : ext == ".png" ? new Texture2D() : (Object)new TextAsset(data);
					break;
				}
			}
			if (asset == null) return null;
			asset.name = Path.GetFileName(file);
			return loaded[path] = asset;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}
}
