// Stand-in for UnityEngine.Resources and TextAsset: text assets from Resources/<path>.xml|.txt, views from Resources/<path>.prefab
// (the plain XML of DESIGN.md, loaded by ViewLoader), blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, string> files;
		static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();

		internal static void Clear() { views.Clear(); files = null; }

		// Paths are matched without regard to case, as on the devices.
		static string FindFile(string path, params string[] extensions)
		{
			if (files == null)
			{
				files = new Dictionary<string, string>();
				if (Directory.Exists(Root))
					foreach (string f in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
						files[Path.GetRelativePath(Root, f).Replace('\\', '/').ToLowerInvariant()] = f;
			}
			foreach (string e in extensions)
			{
				string f;
				if (files.TryGetValue((path + e).ToLowerInvariant(), out f)) return f;
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			// Texture, AudioClip and Material requests return a new blank object named by the path
			// even when no such file exists, whereas Unity returns null for a missing asset.
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = path };
			if (type == typeof(AudioClip)) return new AudioClip { name = path };
			if (type == typeof(Material)) return new Material((Shader)null) { name = path };
			if (type == typeof(Object) || type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))
			{
				GameObject view;
				if (!views.TryGetValue(path.ToLowerInvariant(), out view))
				{
					string f = FindFile(path, ".prefab");
					if (f != null) views[path.ToLowerInvariant()] = view = ViewLoader.Load(File.ReadAllText(f), path);
				}
				if (view != null) return type.IsSubclassOf(typeof(Component)) ? view.GetComponent(type) : view;
				if (type == typeof(GameObject)) return null;
			}
			string t = FindFile(path, ".xml", ".txt", ".bytes");
			return t == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(t) };
		}
	}
}
