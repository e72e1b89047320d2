/*
 * Turns touches into a virtual joystick for the local hero. Update picks one finger that is not on
 * the UI and remembers where it landed; each move turns the offset from that point into a
 * camera-relative ground direction for HeroEventManager and for the on-screen bar. Lifting,
 * cancelling or losing that finger calls finishMove. The remaining public methods forward queries
 * and commands to the same HeroEventManager, which is found in Start.
 */
using UnityEngine;

//control the local player
public class LocalControlComponent : MonoBehaviour
{

	private Transform cameraTransform;    //the camera belong to the player
	private Camera uiCamera;		//the camera used for detect the UI layer

	private Ray ray;
	private Vector3 direction;

	private float attackLeftTime;

	/// <summary>
	/// -1 means no finger is steering. Only finishMove resets it.
	/// </summary>
	private int fingerId = -1;	//the fingerId of the user's finger which drags the moveBar
	private Vector2 firstTouchPoint = Vector2.zero;	//the user's first touch point

	private HeroEventManager eventManager;	//the event manager of the hero
	private PlayingViewComponent playingComponent;	//the ui component of playing

	void Start ()
	{
		// Outside a map and a daily task this returns before the camera and event manager are set,
		// so the other methods have nothing to work with.
		if (Constrant.CurrentMap == null && Constrant.isDailyTask == false) {
			return;
		}

		#region init camera
		cameraTransform = Camera.mainCamera.transform;
		GameObject uiCameraObj = GameObject.FindWithTag ("UICamera");
		if (uiCameraObj == null) {
			Debug.LogError ("uiCameraObj not found!");
		} else {
			uiCamera = uiCameraObj.GetComponent<Camera> ();
		}
		#endregion

		eventManager = FindObjectOfType (typeof(HeroEventManager)) as HeroEventManager;
	}

	void Update ()
	{
		if (Constrant.CurrentMap == null) {
			return;
		}
		
		// OVER and VICTORY leave input untouched; other non-PLAYING states stop any drag every
		// frame, yet touches are still read below.
		switch (SceneManager.getSceneManager ().state) {
		case SceneManager.GameState.OVER:
			return;
		case SceneManager.GameState.VICTORY:
			return;
		default:
			if (SceneManager.getSceneManager().state != SceneManager.GameState.PLAYING) {
				finishMove ();
			}
			// With three or more fingers the frame is skipped and the current drag is left as is.
			if (Input.touchCount > 2)
				return;
			if (Input.touchCount == 1 || Input.touchCount == 2) {
				if (fingerId == -1) {
					Touch touch = Input.GetTouch (0);

					#region 解决PC上不能相应单手的Bug
					if (Input.touchCount == 1) {
						//只有一个触摸点,如果映射到UI层则直接返回
						touch = Input.GetTouch (0);
						if (isUITouch (Input.GetTouch (0).position)) {
							return;
						}
					} else if (Input.touchCount == 2) {
						Touch touch1 = Input.GetTouch (0);
						Touch touch2 = Input.GetTouch (1);
						if (isUITouch (touch1.position) && !isUITouch (touch2.position)) {
							touch = touch2;
						} else if (!isUITouch (touch1.position) && isUITouch (touch2.position)) {
							touch = touch1;
						} else {
							return;
						}
					}
					#endregion
					fingerId = touch.fingerId;
					startMove (touch.position);
				} else {
					bool isFound = false;
					foreach (Touch touch in Input.touches) {
						if (touch.fingerId == fingerId) {
							isFound = true;
							// Began and Stationary fall through, so a finger held still sends
							// nothing new.
							switch (touch.phase) {
							case TouchPhase.Moved:
								move (touch.position);
								break;
							case TouchPhase.Ended:
								finishMove ();
								break;
							case TouchPhase.Canceled:
								finishMove ();
								break;
							}
							break;
						}
					}
					if (!isFound) {
						//避免部分手机（可能是由于功耗原因会停止跟踪触摸点导致）会发生的没有处理触摸点CANCEL的信息
						finishMove ();
					}
				}
			} else {
				//在摇杆动的时候，强制停止摇杆不会立马停止店家的移动。
				//造成的后果时，玩家可以不按住摇杆，用英雄把FingerId和摇杆框中心的位置推来推去
				//临时解决方案，在Hero处于Run动画的时候，强制停止摇杆移动
				if (eventManager.HeroState () == HeroComponent.HeroState.RUN) {
					finishMove ();
				}
			}
			attackLeftTime -= Time.deltaTime;
			return;
		}
	}

	public void startMove (Vector2 touchPoint)
	{
		firstTouchPoint = touchPoint;
		// The playing view is looked up on first use and kept; startMove, move and finishMove each
		// repeat this lookup.
		if (playingComponent == null) {
			playingComponent = FindObjectOfType (typeof(PlayingViewComponent)) as PlayingViewComponent;
		}
		if (playingComponent != null)
			playingComponent.placeMovingBar (firstTouchPoint);
	}

	public void move (Vector2 touchPoint)
	{
		//只有在允许英雄移动的状态下才会真正调用英雄事件处理接口
		if (isHeroControlAble ()) {
			// E.g. a drag from (100,100) to (130,140) gives delta (30,40). That delta is turned
			// from camera space into world space, flattened and normalized, so the hero gets a
			// unit ground direction whatever the drag length or camera pitch, and the bar gets
			// (0.6,0.8).
			Vector2 delta = touchPoint - firstTouchPoint;
			direction = cameraTransform.TransformDirection (new Vector3 (delta.x, 0, delta.y));
			direction.y = 0;
			direction.Normalize ();
			eventManager.dealPlayerRunEvent (Vector3.zero, direction);
			if (playingComponent == null) {
				playingComponent = FindObjectOfType (typeof(PlayingViewComponent)) as PlayingViewComponent;
			}
			if (playingComponent != null)
				playingComponent.moveMovingBar (delta.normalized);
			else
				Debug.LogError ("playingComponent is null:");
		}
	}

	public void finishMove ()
	{
		// The finger is let go even when the hero is not controllable, so a later touch with the
		// same fingerId starts a new drag from where it lands.
		fingerId = -1;
		firstTouchPoint = Vector2.zero;
		//只有在允许英雄移动的状态下才会真正调用英雄事件处理接口
		if (isHeroControlAble ()) {
			eventManager.dealPlayerStayEvent (Vector3.zero);
			if (playingComponent == null) {
				playingComponent = FindObjectOfType (typeof(PlayingViewComponent)) as PlayingViewComponent;
			}
			if (playingComponent != null)
				playingComponent.finishMovingBar ();
		}
	}

	/// <summary>
	/// These calls go straight to the HeroEventManager found in Start and need it to have been
	/// found.
	/// </summary>
	public float attack ()
	{

		float result = eventManager.dealPlayerAttack ();
		return result;
	}

	public int getMagic ()
	{  
	    
		return eventManager.getHeroMagic ();
	}

	public int getBlood ()
	{
		return eventManager.getHeroBlood ();
	}

	public int getMaxBlood ()
	{
		return eventManager.getHeroMaxBlood ();
	}

	public int getMaxMagic ()
	{
		return eventManager.getHeroMaxMagic ();
	}

	public bool isHeroMoveLock ()
	{
		return eventManager.isHeroMoveLock ();
	}

	public bool isHeroTurnLock (){
		return eventManager.isHeroTurnLock();
	}

	public bool isHeroActionLock ()
	{
		return eventManager.isHeroActionLock ();
	}

	public bool isHeroSkillLock ()
	{
		return eventManager.isHeroSkillLock ();
	}

	public bool isHeroAllLock ()
	{
		return eventManager.isHeroAllLock ();
	}

	public void callSkill (Skill theSkill)
	{
		eventManager.dealPlayerCallSkill (theSkill);
	}

	/// <summary>
	/// 对英雄控制状态的封装，主要用于回合制阶段控制
	/// </summary>
	/// <returns><c>true</c> if this instance is hero control able; otherwise, <c>false</c>.</returns>
	public bool isHeroControlAble ()
	{
		return eventManager.isHeroControlAble ();
	}
	

	/// <summary>
	/// Raycasts from the UI camera through the screen point and returns true only when the nearest
	/// collider hit is on Constrant.UILayer; a miss, or a nearer collider on another layer, gives
	/// false.
	/// </summary>
	private bool isUITouch (Vector3 point)
	{
		ray = uiCamera.ScreenPointToRay (point);
		RaycastHit hitInfo;
		if (Physics.Raycast (ray, out hitInfo)) {
			if (hitInfo.collider.gameObject.layer == Constrant.UILayer) {
				return true;
			}
		}
		return false;
	}

	public bool canShowSkill ()
	{
	    
		return true;
	}
}
