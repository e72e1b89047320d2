/*
 * Builds a map-selection view for one ArtData. `init` loads the art's background prefab, parents
 * it under this object, and places one MapItem prefab at each background point slot. Each item
 * gets a code that is its star count, 0 for open but unplayed, or -1 for locked. The code comes
 * from `Constrant.currentInfo.hero.map_stars` and the unlock rules in `isNewOpenMap` and
 * `isBeforeArtAllOpen`. Those rules rely on the `sscore` total that `init` computes before it
 * places any item.
 */
using System;
using UnityEngine;

public class ArtViewComponent : MonoBehaviour {

	private Transform myTransform;
	private ArtData currentArt;
	private string currentMapID;
	
	private GameObject bg;
	
	/// <summary>
	/// Count of this art's maps whose recorded star value is exactly 3; `isNewOpenMap` compares it
	/// with a map's `m_opencond`.
	/// </summary>
	private int sscore;
	// Use this for initialization
	void Awake () {
		myTransform = transform;
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// The background prefab path is "UI/Map/" plus `art.bgasset`, and it must carry a
	/// `MapBgComponent`. Its `points` slots pair with `art.maps` by index.
	/// </summary>
	public void init(ArtData art){
		myTransform = transform;
		currentArt = art;
		
		UnityEngine.Object bgObject = Resources.Load("UI/Map/"+currentArt.bgasset);
		bg =  Instantiate(bgObject) as GameObject;
		bg.transform.parent = myTransform;
		bg.transform.localPosition = Vector3.zero;
		bg.transform.localRotation = Quaternion.identity;
		bg.name = "BG";
		MapBgComponent bgc = bg.GetComponent<MapBgComponent>();
		UnityEngine.Object prefabObject = Resources.Load("UI/Map/MapItem");
		
		MapData map = null;
		// The star total is built in its own pass so that every `isNewOpenMap` call in the next
		// loop sees the complete count rather than a running one.
		sscore = 0;
		for(int i=0; i <currentArt.maps.Length; i++){
			map = currentArt.maps[i];
			if(Constrant.currentInfo.hero.map_stars.ContainsKey(map.mapid)){
				MapState state = Constrant.currentInfo.hero.map_stars[map.mapid];
				if(state.star ==3){
					sscore ++;
				}
			}
		}
		
		for(int i=0; i< currentArt.maps.Length; i++){
			map = currentArt.maps[i];
			// Maps past the number of point slots get no item; with 5 maps and 4 points, only
			// indices 0 to 3 are placed.
			if(bgc.points !=null && bgc.points.Length > i){
				if(Constrant.currentInfo.hero.map_stars.ContainsKey(map.mapid)){
					MapState state = (MapState)Constrant.currentInfo.hero.map_stars[map.mapid];
					Transform points = bgc.points[i];
					GameObject go = Instantiate(prefabObject) as GameObject;
					go.transform.parent = points;
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					// Device scaling applies to x and y only, and z is forced to 1; an item at
					// scale 1 with DeviceScale 1.5 ends at (1.5, 1.5, 1).
					float x = Constrant.DeviceScale * go.transform.localScale.x;
					float y = Constrant.DeviceScale * go.transform.localScale.y;
					go.transform.localScale = new Vector3(x, y, 1);
					go.name = map.mapid;
					MapItemComponent mic = go.GetComponent<MapItemComponent>();
					// A map with a record passes its stored star value, which may be 0.
					mic.init(map, state.star);
				}else{
					Transform points = bgc.points[i];
					GameObject go = Instantiate(prefabObject) as GameObject;
					go.transform.parent = points;
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					float x = Constrant.DeviceScale * go.transform.localScale.x;
					float y = Constrant.DeviceScale * go.transform.localScale.y;
					go.transform.localScale = new Vector3(x, y, 1);
					go.name = map.mapid;
					MapItemComponent mic = go.GetComponent<MapItemComponent>();
					// A map without a record passes 0 when it counts as newly open and -1 when
					// locked; `MapItemComponent.resetState` turns these codes into button states.
					if(isNewOpenMap(map.mapid)){
						mic.init(map, 0);
					}else{
						mic.init(map, -1);
					}
				}
			}
		}
		// Clearing the locals means these references no longer hold the loaded prefabs when
		// `UnloadUnusedAssets` runs; the instantiated copies remain.
		prefabObject = null;
		bgObject = null;
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// A map with a record is never "new". The first map opens when its `m_opencond` is 0 and the
	/// previous art is cleared. A later map with `m_opencond` 0 opens once its predecessor has a
	/// record; if that predecessor is star-gated and i &gt; 1, the map two back is checked instead.
	/// A star-gated map opens when `sscore` reaches its `m_opencond`. Example: for maps [A(0),
	/// B(3), C(0)], C at i=2 skips B and checks A.
	/// </summary>
	private bool isNewOpenMap(string mapid){
		if(Constrant.currentInfo.hero.map_stars.ContainsKey(mapid)){
			return false;
		}
		bool artState = isBeforeArtAllOpen();
		for(int i=0; i< currentArt.maps.Length; i++){
			MapData map = currentArt.maps[i];
			if(map.mapid.Equals(mapid)){
				if(i == 0){
					if(map.m_opencond == 0 && (artState)){
						return true;
					}
				}else{
					if(map.m_opencond == 0){
						MapData pMap = currentArt.maps[i-1];
						if(pMap.m_opencond > 0 && i > 1){
							pMap = currentArt.maps[i-2];
						}
						if(Constrant.currentInfo.hero.map_stars.ContainsKey(pMap.mapid)){
							return true;
						}
					}else{
						if(map.m_opencond <= sscore){
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// If the current art is first, this returns true. If its id is not found, `index` ends equal
	/// to Count and the last art is checked.
	/// </summary>
	private bool isBeforeArtAllOpen(){
		
		int index=0;
		for(index=0; index< Constrant.maps.arts.Count; index++){
			ArtData art = Constrant.maps.arts[index];
			if(art.id.Equals(currentArt.id)){
				break;
			}
		}
		if(index > 0){
			ArtData preArtData = (ArtData)Constrant.maps.arts[index-1];
			foreach(MapData map in preArtData.maps){
				// Only maps with `m_opencond` 0 are checked, and each must have a record with a
				// nonzero star value.
				if(map.m_opencond == 0){
					if(!Constrant.currentInfo.hero.map_stars.ContainsKey(map.mapid)){
						return false;
					}else{
						if(((MapState)Constrant.currentInfo.hero.map_stars[map.mapid]).star == 0){
							return false;
						}
					}
				}
			}
			return true;
		}
		return true;
	}
}
