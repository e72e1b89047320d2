/*
 * Each frame, routes mouse input in the editor, or touch input on a device, to one TouchAbleObj
 * hit by a raycast from the main camera, forwarding began, moved, ended and canceled events. It
 * also tracks one-finger and two-finger gesture flags. Presses over a UI-layer collider seen by
 * the UI camera are ignored. The target is static and shared: clearRegister drops it after a
 * release, or when a TAP target is dragged, and unregisterTouchObject lets an object withdraw
 * itself.
 */
using UnityEngine;


public class TouchManager : MonoBehaviour
{

	public enum RegisterType{
		NONE,
		TAP,
		TOUCH	
	}


	private Camera mycamera = null;
	private Camera uiCamera = null;

	private bool isEditor = false;
	/// <summary>
	/// Static so unregisterTouchObject can clear it without an instance, and only one target is
	/// held at a time.
	/// </summary>
	private static TouchAbleObj registerObj = null;
	
	/// <summary>
	/// In the editor, a registered target stops doTouchMoved from updating this value, so any drift
	/// from the press point counts as movement.
	/// </summary>
	private Vector3 lastTouchPosition;
	private RaycastHit hit;
	private Ray ray;

	private Touch touch1;
	private Touch touch2;

	/// <summary>
	/// Set by doTouchBegan and cleared on end, cancel or a two-finger start; on a device, move, end
	/// and cancel are only handled while it is true.
	/// </summary>
	private bool isSingleTouch = false;
	private bool isMultipleTouch = false;

	[System.NonSerialized]
	public bool isEnable = true;


	void Awake()
	{
		isEditor = Application.isEditor;

	}

	// Use this for initialization
	void Start ()
	{
		mycamera = Camera.mainCamera;
		
		// If no object carries the tag, an error is logged and uiCamera stays unset.
		GameObject uiCameraObj = GameObject.FindWithTag("UICamer"+"a");
		if(uiCameraObj == null){
			Debug.LogError("uiCameraObj not found!");
			
		} else {
			uiCamera = uiCameraObj.GetComponent<Camera>();
		}
	}
	
	void Update ()
	{
		// Re-fetched every frame while missing, so a main camera created later is picked up.
		if(mycamera == null){
			mycamera = Camera.mainCamera;
		}
	
	
		// Disabling skips all input handling, but the camera lookup above still runs.
		if(!isEnable){
			return;
		}


		if(isEditor){
			
			
			//if ui touch,return
			if(isUITouch(Input.mousePosition)){
				return;
			}
			
			
			//遍历所选取的物体是否拥有“响应点击事件”component，有则设为registerObj
			if (Input.GetMouseButtonDown (0) && registerObj == null){
				// In the editor, a new target is only chosen while none is held.
				setTargeObject(Input.mousePosition);
			}
						
			
			//单点点击开始
			if(Input.GetMouseButtonDown(0)){
				
				if(registerObj == null)
				{
					doTouchBegan(Input.mousePosition);
				}
				
				else{
					// Local state is set before the target is notified of the press.
					doTouchBegan(Input.mousePosition);
					registerObj.touchBegan(Input.mousePosition);
					
				}
			} 
			
			//点击结束
			else if(Input.GetMouseButtonUp(0)){
				
				if(registerObj == null)
				{
					doTouchEnded(Input.mousePosition);
				}
				
				else{	
					doTouchEnded(Input.mousePosition);
					registerObj.touchEnded(Input.mousePosition);
					// Clearing after every release makes the next press raycast afresh.
					clearRegister();
				}
			}
			
			//移动手指
			else if (Input.GetMouseButton(0)) {
				if(registerObj == null){
					doTouchMoved(Input.mousePosition);
				}
				else if(isSingleTouch && registerObj.getRegisterType() == RegisterType.TAP && !lastTouchPosition.Equals(Input.mousePosition)){
					clearRegister();
				}
				else if(isSingleTouch && ! lastTouchPosition.Equals(Input.mousePosition)){
					registerObj.touchMoved(Input.mousePosition);
				}
			}
				
		}
		
		else if(!isEditor){
			int fingers = Input.touchCount;
			// Zero or three or more fingers produce no events and leave all flags unchanged.
			if (fingers == 0 || fingers > 2)
				return;
			
			
			//单指事件
			if (fingers == 1) {
				touch1 = Input.GetTouch(0);

				//if ui touch,return
				if(isUITouch(touch1.position)){
					return;
				
				}

				

				
				//遍历所选取的物体是否拥有“响应点击事件”component，有则设为registerObj
				if(touch1.phase == TouchPhase.Began){
					// On a device, every Began raycasts again and replaces or clears the current
					// target.
					setTargeObject(touch1.position);
				}
				
				if(registerObj == null){
					
					if(touch1.phase == TouchPhase.Began){
						doTouchBegan(touch1.position);
					}
					else if(isSingleTouch && touch1.phase == TouchPhase.Moved){
						doTouchMoved(touch1.position);
					}
					else if(isSingleTouch && touch1.phase == TouchPhase.Ended){
						doTouchEnded(touch1.position);
					}
					else if(isSingleTouch && touch1.phase == TouchPhase.Canceled){
						doTouchCanceled(touch1.position);
					}
					
				}
				
				else{
					if(touch1.phase == TouchPhase.Began){
						doTouchBegan(touch1.position);
						registerObj.touchBegan(touch1.position);

					}
					else if(isSingleTouch && touch1.phase == TouchPhase.Moved){
						if(registerObj.getRegisterType() == RegisterType.TAP){
							clearRegister();
						} else {
							registerObj.touchMoved(touch1.position);
						}
					}
					else if(isSingleTouch && touch1.phase == TouchPhase.Ended){
						// The target hears the release before local state is reset and the target
						// cleared.
						registerObj.touchEnded(touch1.position);
						doTouchEnded(touch1.position);
						clearRegister();
					}
					else if(isSingleTouch && touch1.phase == TouchPhase.Canceled){
						registerObj.touchCanceled(touch1.position);
						doTouchCanceled(touch1.position);
						clearRegister();
					}
				}
					
			}
			
			//双指事件
			else if(fingers == 2){
				touch1 = Input.GetTouch(0);
				touch2 = Input.GetTouch(1);

				//if ui touch,return
				if(isUITouch(touch1.position)){
					return;
				}
				if(isUITouch(touch2.position)){
					return;
				}
				
				// The first two-finger frame only starts the gesture; move and end are checked on
				// later frames.
				if(!isMultipleTouch){
					doTouchesBegan();
				}
			
				else if(touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved){
					doTouchesMoved();
				}
				else if(touch1.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Ended){
					doTouchesEnded();
				}

			
			}
		}
	}
	
	//获取被touch命中的的物体，若有，设为“被观察的对象”
	private void setTargeObject(Vector3 point){
		if(mycamera == null)
			return;
		
		ray = mycamera.ScreenPointToRay(point);
		if(Physics.Raycast(ray, out hit)){
			// A hit without a TouchAbleObj component clears the target.
			if(hit.transform.GetComponent("TouchAbleObj") == null){
				clearRegister();
				return;
			}
			
			TouchAbleObj target = (TouchAbleObj) hit.transform.GetComponent("TouchAbleObj");						
			RegisterType type = target.getRegisterType();
			
			
			// A NONE target is not registered, but it also leaves any earlier target in place.
			if(type != RegisterType.NONE){
				registerObj = target;
			}
			
						
			
			return;	
		}
		
		// A ray that hits nothing clears the target.
		clearRegister();
	}
	
	//收回该对象，不再受touch系统侦测
	public static void unregisterTouchObject(TouchAbleObj target){
		// Unregistering an object that is not the current target changes nothing.
		if(registerObj == target){
			registerObj = null;
		}
	}

	//清空touch响应的targetobject
	private void clearRegister()
	{
		
		registerObj = null;
	}
	
	
	//单指按下瞬间
	private void doTouchBegan(Vector3 point){
		isSingleTouch = true;
		isMultipleTouch = false;
		lastTouchPosition = point;
	}
	
	//单指移动手指
	private void doTouchMoved(Vector3 point){
		lastTouchPosition = point;
	}
	
	//单指释放手指
	private void doTouchEnded(Vector3 point){
		isSingleTouch = false;
	}
	
	//单指touch被取消（手机情况）
	private void doTouchCanceled(Vector3 touch){
		isSingleTouch = false;

	}




	//双指按下
	private void doTouchesBegan()
	{
		isSingleTouch = false;
		isMultipleTouch = true;
		
	}
	//双指释放
	private void doTouchesEnded()
	{
		isMultipleTouch = false;

	}
	//双指移动
	private void doTouchesMoved(){
		
	
	}

	/// <summary>
	/// Returns true only when the first collider on the UI camera's ray is on Constrant.UILayer, so
	/// a nearer non-UI collider yields false.
	/// </summary>
	private bool isUITouch(Vector3 point)
	{
		ray = uiCamera.ScreenPointToRay(point);
		RaycastHit temp;
		
		if(Physics.Raycast(ray,out temp) && temp.collider.gameObject.layer == Constrant.UILayer){
			return true;
		} else {
			return false;
		}
	}


   

	

}
