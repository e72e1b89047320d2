// Unity engine stand-in: UnityEngine.Resources, reading the Resources folder next to the build output.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!loaded.TryGetValue(path, out Object asset) || asset == null)
			{
				asset = Read(path);
				loaded[path] = asset;
			}
			if (asset == null)
				return null;
			if (systemTypeInstance.IsInstanceOfType(asset))
				return asset;
			return asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
		}

		// <path>.json a view kept as an inactive template, <path>.txt/.bytes a TextAsset, <path>.png/.jpg a placeholder texture.
		static Object Read(string path)
		{
			string file = Path.Combine(Host.ContentFolder, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".json"))
				try
				{
					return ViewLoader.LoadView(File.ReadAllText(file + ".json"));
				}
				catch (Exception e)
				{
					Debug.LogError("Resources.Load: view " + path + " is broken: " + e.Message);
					return null;
				}
			foreach (string ext in new[] { ".txt", ".bytes" })
				if (File.Exists(file + ext))
					return new TextAsset(name, File.ReadAllBytes(file + ext));
			foreach (string ext in new[] { ".png", ".jpg" })
				if (File.Exists(file + ext))
					return new Texture2D(2, 2) { name = name };
			return null;
		}

		/// <summary>
		/// Nothing is unloaded in this stub. Unity frees assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { doneFrame = Time.frameCount }; }
	}
}
