/*
 * Keeps one persistent instance that caches asset bundles by key: loadAsset builds a bundle from
 * the bytes returned by Utility.Decrypt and stores it, getAsset looks it up, and unloadAssets
 * releases and forgets every bundle. Awake sets the static instance, so getAssetsManager returns
 * null until an AssetsManager has awoken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetsManager : MonoBehaviour {
	static AssetsManager assetManager;
	Dictionary<string, AssetBundle> assets = new Dictionary<string, AssetBundle>();

	void Awake()
	{
		assetManager = this;
		DontDestroyOnLoad(gameObject);
		assets.Clear();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public static AssetsManager getAssetsManager(){
		return assetManager;
	}

	public IEnumerator loadAsset(string key){
		// A key that is already cached ends the coroutine at once, so the stored bundle is reused.
		if( assets.ContainsKey( key ) ){
			yield break;
		}
		string assetPath = Utility.getAssetFilePath( key );

		AssetBundleCreateRequest  bundleRequest = AssetBundle.CreateFromMemory( Utility.Decrypt(assetPath,Constrant.SecKey) );

		yield return bundleRequest;
		
		if( bundleRequest!=null && bundleRequest.assetBundle != null ){
			assets.Add( key, bundleRequest.assetBundle );
		}else{
			Debug.LogError("The asset file not fount:"+assetPath);
		}
		bundleRequest = null;
	}
	
	public void unloadAssets(){
		List<string> keys = new List<string>(assets.Keys);
		foreach( string key in keys ){
			if( assets[key]!=null ){
				// Passing true also unloads objects already loaded from the bundle.
				assets[key].Unload( true );
			}
		}
		assets.Clear();
	}

	public AssetBundle getAsset(string key){
		if( assets.ContainsKey(key) ){
			return assets[key];
		}
		return null;
	}
}
