/*
 * Builds the buffer list and slides it into view. init clears Constrant.buffers, then instantiates
 * one BufferItem for each buffer whose use flag isn't Constrant.FALSE, and parks the content above
 * its resting place. move then tweens it down. Only after the tween is the start button wired; its
 * click opens the talks and hides this view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BufferViewComponent : MonoBehaviour {

	public UIScrollList list;
	
	public UIButton startButton;
	
	public GameObject contentObj;
	void Start(){
		init();
	}
	
	void Update(){
		
	}
	
	public void init(){
		Constrant.buffers.Clear();
		if(Constrant.baseInfo.buffers!=null&&Constrant.baseInfo.buffers.Length>0){
			GameObject temp=Resources.Load("UI/Buffer/BufferItem") as GameObject;
			if(temp==null){
				Debug.LogError("The Resource :UI/Buffer/BufferItem not found");
				return ;
			}
			foreach(BufferItemData data in Constrant.baseInfo.buffers){
				if(Constrant.FALSE.Equals(data.use)){
					continue;
				}
				GameObject guiObj=Instantiate(temp) as GameObject;
				BufferItemComponent bufferItemComponent=guiObj.GetComponent<BufferItemComponent>();
				bufferItemComponent.init(data);
				bufferItemComponent.gameObject.name=data.key;
				list.AddItem(guiObj);
			}
			temp=null;
			Resources.UnloadUnusedAssets();
		}
		// The content starts half the screen height plus 200 units above its resting y of 0, which
		// the tween in moving brings it back to.
		this.contentObj.transform.localPosition=new Vector3(0,Constrant.SCREEN_HEIGHT/2f+200,this.contentObj.transform.localPosition.z);
		Invoke("move",0.1f);
	}
	
	private void move(){
		StartCoroutine(moving());
	}
	
	private IEnumerator moving(){
		iTween.MoveTo(contentObj,iTween.Hash(
			"position",new Vector3(0,0,-0.1f),
			"time",0.5f,
			"islocal",true,
			"easetype",iTween.EaseType.linear
		));
		// Waits 0.6 s, a little longer than the 0.5 s tween, so the start button has no handler
		// until the slide is over.
		yield return new WaitForSeconds(0.6f);
		startButton.scriptWithMethodToInvoke=this;
		startButton.methodToInvoke="startButtonOnClick";
	}
	
	private void startButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		SceneManager.getSceneManager().showTalks();
		MenuManager.getMenuManager().hideBufferView();
	}
	
}
