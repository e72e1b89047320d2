// Unity engine stand-in: UnityEngine.AssetBundle; a bundle's bytes hold one view (UTF-8 JSON, see the view format).
using System;
using System.Text;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		Object main;

		public Object mainAsset { get { return main; } }

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			var request = new AssetBundleCreateRequest();
			request.doneFrame = Time.frameCount + 1;
			try
			{
				GameObject root = ViewLoader.LoadView(Encoding.UTF8.GetString(binary));
				request.bundle = new AssetBundle { main = root, name = root.name };
			}
			catch (Exception e)
			{
				Debug.LogError("AssetBundle.CreateFromMemory: the data is not a view: " + e.Message);
			}
			return request;
		}

		// Unloading all loaded objects destroys the bundle's own objects; instances made from them stay.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && main != null)
				Engine.DestroyNow(main);
			destroyed = true;
		}
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle bundle;

		public AssetBundle assetBundle { get { return bundle; } }
	}
}
