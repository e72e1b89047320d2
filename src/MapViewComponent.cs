/*
 * Shows one art group of maps at a time and lets the player page left or right between groups with
 * an animated slide. On start it opens the group that holds the first map with m_opencond 0 and no
 * star record, or the last group if every such map already has one. Paging creates a new ArtView
 * one screen width beside the current one, then tweens the shared container artObj the opposite
 * way. When the tween completes, finishMove destroys the old view. The arrow buttons are hidden at
 * the ends of Constrant.maps.arts, and isMoving blocks input during a slide. The current group is
 * always found again by a linear search on its id.
 */
using UnityEngine;

/// <summary>
/// 地图总界面，管理所有场景地图展示
/// </summary>
public class MapViewComponent : MonoBehaviour {

    /// <summary>
    /// 向左按钮
    /// </summary>
	public UIButton leftButton;

    /// <summary>
    /// 向右按钮
    /// </summary>
	public UIButton rightButton;

    /// <summary>
    /// 场景对象
    /// </summary>
	public GameObject artObj;

    /// <summary>
    /// 场景是否在移动
    /// </summary>
	public bool isMoving = false;

    /// <summary>
    /// 当前场景数据
    /// </summary>
    private ArtData currentArt;

    /// <summary>
    /// 当前场景组件
    /// </summary>
    private ArtViewComponent currentArtView;

    /// <summary>
    /// Holds the view being slid away until finishMove destroys it.
    /// </summary>
    private ArtViewComponent beforeArtView;

	void Start () {
		init();
	}

	void Update () {
	
	}
	
	private void init(){
		leftButton.scriptWithMethodToInvoke = this;
		leftButton.methodToInvoke = "leftButtonOnClick";

		rightButton.scriptWithMethodToInvoke = this;
		rightButton.methodToInvoke = "rightButtonOnClick";

		//如果非初次登陆则加载地图
		if(Constrant.baseInfo != null)
		{
			loadCurrentMapView();
		}
	}

    /// <summary>
    /// 载入当前场景地图
    /// </summary>
    public void loadCurrentMapView() {
        // ArtView instances are named after their art id, so the container can be inspected by
        // group.
        currentArt = getCurrentArt();
        //prefab
        Object artPrefab = Resources.Load("UI/Map/ArtView");
        GameObject artObjItem = Instantiate(artPrefab) as GameObject;
		artObjItem.transform.parent = artObj.transform;
		artObjItem.transform.localPosition = Vector3.one;
		artObjItem.transform.localRotation = Quaternion.identity;
		artObjItem.name = currentArt.id;

		currentArtView = artObjItem.GetComponent<ArtViewComponent> ();
        currentArtView.init(currentArt);
        updateLeftRightButtonState();
    }

    /// <summary>
    /// 显示下一场景地图
    /// </summary>
    /// <param name="index">当前场景Index</param>
	public void loadNextArtView(int index) {
		// The caller must ensure index is below Count - 1; rightButtonOnClick checks this before
		// calling.
		currentArt = Constrant.maps.arts[index + 1];
		
		beforeArtView = currentArtView;
		
		Object artPrefab = Resources.Load("UI/Map/ArtView");
		GameObject artObjItem = Instantiate(artPrefab) as GameObject;
		artObjItem.transform.parent = artObj.transform;
		// Placed one screen width right of the old view; moveToNextArtView then slides the
		// container left by the same amount to bring it into view.
		artObjItem.transform.localPosition = beforeArtView.transform.localPosition + new Vector3(Constrant.SCREEN_WIDTH, 0, 0);
		artObjItem.transform.localRotation = Quaternion.identity;
		
		currentArtView = artObjItem.GetComponent<ArtViewComponent> ();
        currentArtView.init(currentArt);
		
        moveToNextArtView();
    }


    /// <summary>
    /// 显示上一场景地图
    /// </summary>
    /// <param name="index">当前场景Index</param>
    public void loadBeforeArtView(int index) {
        currentArt = Constrant.maps.arts[index - 1];

        beforeArtView = currentArtView;

        Object artPrefab = Resources.Load("UI/Map/ArtView");
        GameObject artObjItem = Instantiate(artPrefab) as GameObject;
        artObjItem.transform.parent = artObj.transform;
        // Mirror of loadNextArtView: the new view is placed one screen to the left and the
        // container slides right.
        artObjItem.transform.localPosition = beforeArtView.transform.localPosition - new Vector3(Constrant.SCREEN_WIDTH, 0, 0);
        artObjItem.transform.localRotation = Quaternion.identity;
        currentArtView = artObjItem.GetComponent<ArtViewComponent>();
        currentArtView.init(currentArt);

        moveToBeforeArtView();
    }

    /// <summary>
    /// 左右场景移动
    /// </summary>
    private void moveToNextArtView() {
		Vector3 pos = artObj.transform.localPosition;
		pos-=new Vector3(Constrant.SCREEN_WIDTH, 0,0);
		isMoving = true;
		// oncomplete calls finishMove on this GameObject after 0.5 s, which clears isMoving and
		// removes the old view.
		iTween.MoveTo( artObj, iTween.Hash( "position" , pos , "islocal" , true , "time" , .5f  , "easetype" , iTween.EaseType.linear , "oncompletetarget" , this.gameObject , "oncomplete" , "finishMove"));
    }

    /// <summary>
    /// 左右场景移动
    /// </summary>
    private void moveToBeforeArtView() {
		Vector3 pos = artObj.transform.localPosition;
		pos+=new Vector3(Constrant.SCREEN_WIDTH, 0,0);
		isMoving = true;
		iTween.MoveTo( artObj, iTween.Hash( "position" , pos , "islocal" , true , "time" , .5f  , "easetype" , iTween.EaseType.linear , "oncompletetarget" , this.gameObject , "oncomplete" , "finishMove"));
    }

    /// <summary>
    /// 根据index刷新左右按钮Active
    /// </summary>
    private void updateLeftRightButtonState() {
        // If the current id is not found, artIndex ends at Count and both arrows stay visible,
        // unless Count is 1 and the left arrow is hidden.
        int artIndex = 0;
        for (artIndex = 0; artIndex < Constrant.maps.arts.Count; artIndex++) {
            if (Constrant.maps.arts[artIndex].id.Equals(currentArt.id)) {
                break;
            }
        }
        leftButton.gameObject.SetActive(true);
        rightButton.gameObject.SetActive(true);
        if (artIndex == 0) {
            leftButton.gameObject.SetActive(false);
        }
        // With a single group, both arrows end up hidden.
        if (artIndex == (Constrant.maps.arts.Count - 1)) {
            rightButton.gameObject.SetActive(false);
        }
    }

    //移动完成事件
    public void finishMove()
    {
        isMoving = false;
        updateLeftRightButtonState();
		// Runs only after a page slide; on the first load beforeArtView is unset and finishMove is
		// not scheduled.
		Destroy(beforeArtView.gameObject);
    }

    //获取当前未打通场景
    private ArtData getCurrentArt() {
        foreach (ArtData art in Constrant.maps.arts) { //遍历场景下地图的开启条件
            foreach (MapData map in art.maps) {
                // The first match in list order decides the group; for example, if every map in
                // group 1 has a star record, the first qualifying map in group 2 selects group 2.
                if (map.m_opencond == 0 && !Constrant.currentInfo.hero.map_stars.ContainsKey(map.mapid)) {
                    return art;
                }
            }
        }
        // If every qualifying map already has a star record, the last group is shown.
        return Constrant.maps.arts[Constrant.maps.arts.Count - 1];
    }

	//==============================================================
	//UI函数回调
	//==============================================================

	private void leftButtonOnClick() {
		// Ignoring clicks mid-slide keeps beforeArtView pointing at the view that finishMove will
		// destroy.
		if(isMoving){
			return;
		}
		int index = 0;
		for (index = 0; index < Constrant.maps.arts.Count; index++) {
            if (Constrant.maps.arts[index].id.Equals(currentArt.id)) {
				break;
			}
		}
        // At the first group the click does nothing, not even the sound.
        if (index > 0) {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
			loadBeforeArtView(index);
			
		}
	}
	
	private void rightButtonOnClick() {
		if(isMoving){
			return;
		}
		int index = 0;
		for (index = 0; index < Constrant.maps.arts.Count; index++) {
            if (Constrant.maps.arts[index].id.Equals(currentArt.id)) {
				break;
			}
		}
        // At the last group the click does nothing; otherwise loadNextArtView gets an index that
        // has a next entry.
        if (index < (Constrant.maps.arts.Count - 1)) {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
            loadNextArtView(index);
        }
	}
}
