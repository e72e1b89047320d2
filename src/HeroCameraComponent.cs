/*
 * Unity camera rig that is placed with init and, after followHero, copies the local hero's
 * position every frame. The private state chooses Update's behaviour, and only the following state
 * moves anything. Shakes go to the separate CameraTransform.
 */
using UnityEngine;
using System.Collections;
using System;
using Object = UnityEngine.Object;

public class HeroCameraComponent : MonoBehaviour {
	
	public Transform PivotTransform;

	public Transform CameraTransform;
	
	Transform myTransform;
	
	enum CameraState{
		None,
		SceneShowing,
		HeroShowing,
		HeroFollowing,
		Moving
	}
	
	CameraState state = CameraState.None;
	
	void Awake(){
		
		// Cached here, so init needs Awake to have run first.
		myTransform = this.transform;
	}
	
	void Start(){
		

	}
	
	public void init(Vector3 position){
		
		myTransform.position = position;
	}
			
	void Update () {
	
		switch(state){
			
			case CameraState.SceneShowing:
				break;
			case CameraState.HeroShowing:
				break;
			case CameraState.HeroFollowing:

				if(SceneManager.getSceneManager().localHero!=null){
					
					myTransform.position = SceneManager.getSceneManager().localHero.position;
				}
				
			break;
		}
	}
	
	public void followHero(){
		
		state = CameraState.HeroFollowing;
		
		if(SceneManager.getSceneManager().localHero!=null){
			// Snaps at once rather than waiting for the next Update.
			myTransform.position = SceneManager.getSceneManager().localHero.position;
		}
	}
	
	public void shake(float x,float delay){
		
		// Punches local x for 0.3 seconds after delay, leaving this object's transform to Update.
		Hashtable hash = iTween.Hash("x",x,"space",Space.Self,
						"time",0.3f,
						"delay",delay);
						
		iTween.PunchPosition(CameraTransform.gameObject,hash);
		
	}
	
}
