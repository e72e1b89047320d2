/*
 * Shows the rewards window with three tabs: tasks, gifts and other rewards. loadData fetches the
 * user's tasks and then their rewards from the server, and preloads each entry's icon into
 * texturesPool. It builds the task tab and only then shows bgButton. The gift and other tabs are
 * built the first time they are selected, and task items read their icons back through getTexture.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class RewardsViewComponent :MonoBehaviour
{
	
	public UIButton bgButton;
	
	public GameObject taskObj;
	
	public UIRadioBtn taskTabButton;
	
	public UIScrollList taskList;
	
	public GameObject giftObj;
	
	public UIRadioBtn giftTabButton;
	
	public UIScrollList giftList;
	
	public GameObject otherObj;
	
	public UIRadioBtn otherTabButton;
	
	public UIScrollList otherList;
	
	/// <summary>
	/// Index of the tab on show: 0 tasks, 1 gifts, 2 other. It starts at 0 to match the task view
	/// that loadData builds.
	/// </summary>
	private int currentTab = 0;
	
	private List<UserTaskData> tasks=new List<UserTaskData>();
	private List<RewardData> gifts=new List<RewardData>();
	private List<RewardData> others=new List<RewardData>();
	
	/// <summary>
	/// Icon textures keyed by file name, filled by loadTexture and read by getTexture, which
	/// returns null for an empty or unloaded key.
	/// </summary>
	private Dictionary<string,Texture2D> texturesPool=new Dictionary<string,Texture2D>();
	
	void Start(){
		init();
	}
	
	void Update(){
	}
	
	public Texture2D getTexture(string key){
		if(!string.IsNullOrEmpty(key)&&texturesPool.ContainsKey(key)){
			return texturesPool[key];
		}
		return null;
	}
	
	private IEnumerator loadTexture(string filename){
		if(string.IsNullOrEmpty(filename)||texturesPool.ContainsKey(filename)){
			yield break;
		}
		string filePath=Utility.getDataFilePath(filename);
		if(!File.Exists(filePath)){
			GameAPIComponent apiComponent=new GameAPIComponent();
			yield return StartCoroutine(apiComponent.downLoadMapPackage(filename));
		}
		WWW www=new WWW("file://"+filePath);
		yield return www;
		if(www.error==null&&www.texture!=null){
			texturesPool.Add(filename,www.texture);
		}else{
			Debug.LogError("file://"+filePath+" not found!");
		}
	}
	
	private void init(){
		// bgButton stays hidden until loadData finishes; closing the window is wired to this
		// object's own UIButton.
		bgButton.gameObject.SetActive(false);
		UIButton UIButtoncs=GetComponent<UIButton>();
		UIButtoncs.scriptWithMethodToInvoke=this;
		UIButtoncs.methodToInvoke="bgButtonOnClick";
		taskTabButton.scriptWithMethodToInvoke=this;
		taskTabButton.methodToInvoke="taskTabButtonOnClick";
		giftTabButton.scriptWithMethodToInvoke=this;
		giftTabButton.methodToInvoke="giftTabButtonOnClick";
		otherTabButton.scriptWithMethodToInvoke=this;
		otherTabButton.methodToInvoke="otherTabButtonOnClick";
		StartCoroutine(loadData());
	}
	
	private IEnumerator loadData(){
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent=new GameAPIComponent();
		yield return StartCoroutine(apiComponent.getUserTasks());
		if(apiComponent.isSuccess&&apiComponent.result!=null){
			UserTaskData[] tmtasks=apiComponent.result as UserTaskData[];
			if(tmtasks!=null){
				// Finished tasks not yet claimed go to the front, and the others keep server order
				// at the back. Insert(0) reverses the claimable ones: server order A, B, C with A
				// and C claimable gives C, A, B.
				foreach(UserTaskData data in tmtasks){
					if(data.finished&&!data.alreadyReceiving){
						tasks.Insert(0,data);
					}else{
						tasks.Add(data);
					}
				}
			}
		}
		if(tasks!=null){
			foreach(UserTaskData task in tasks){
				// Icons load one after another, each download finishing before the next starts,
				// all while the waiting view is up.
				yield return StartCoroutine(loadTexture(task.icon));
			}
		}
		
		apiComponent=new GameAPIComponent();
		yield return StartCoroutine(apiComponent.userRewards());
		if(apiComponent.isSuccess&&apiComponent.result!=null){
			RewardData[] datas=apiComponent.result as RewardData[];
			foreach(RewardData data in datas){
				// Rewards of type 1 go to the gift tab; every other type goes to the other tab.
				if(data.type==1){
					gifts.Add(data);
				}else{
					others.Add(data);
				}
			}
		}
		if(gifts!=null){
			foreach(RewardData reward in gifts){
				yield return StartCoroutine(loadTexture(reward.icon));
			}
		}
		if(others!=null){
			foreach(RewardData reward in others){
				yield return StartCoroutine(loadTexture(reward.icon));
			}
		}
		MenuManager.getMenuManager().hideWaitingView();
		initTaskView();
		// currentTab is already 0, so setting the radio value can't rebuild the task list even if
		// it triggers taskTabButtonOnClick.
		taskTabButton.Value=true;
		bgButton.gameObject.SetActive(true);
	}
	
	private void initTaskView(){
		taskList.gameObject.SetActive(true);
		giftList.gameObject.SetActive(false);
		otherList.gameObject.SetActive(false);
		// Built only once: a non-empty list means its items already exist, so coming back to the
		// tab only switches visibility.
		if(tasks!=null&&taskList.Count==0){
			UnityEngine.Object temp=Resources.Load("UI/Reward/TaskItem");
			foreach(UserTaskData tmtask in tasks){
				GameObject obj=Instantiate(temp) as GameObject;
				obj.name=tmtask.id;
				TaskItemComponent taskItemComponent=obj.GetComponent<TaskItemComponent>();
				taskItemComponent.init(tmtask);
				// Task items get their UIListItemContainer added here, while the gift and other
				// prefabs are added to their lists unchanged.
				obj.AddComponent<UIListItemContainer>();
				taskList.AddItem(obj);
			}
			temp=null;
			Resources.UnloadUnusedAssets();
		}
	}
	
	private void initGiftView(){
		taskList.gameObject.SetActive(false);
		giftList.gameObject.SetActive(true);
		otherList.gameObject.SetActive(false);
		if(gifts!=null&&giftList.Count==0){
			UnityEngine.Object temp=Resources.Load("UI/Reward/GiftItem");
			foreach(RewardData tmdata in gifts){
				GameObject obj=Instantiate(temp) as GameObject;
				obj.name=tmdata.id;
				GiftItemComponent giftItemComponent=obj.GetComponent<GiftItemComponent>();
				giftItemComponent.init(tmdata);
				giftList.AddItem(obj);
			}
			temp=null;
			Resources.UnloadUnusedAssets();
		}
	}
	
	private void initOtherView(){
		taskList.gameObject.SetActive(false);
		giftList.gameObject.SetActive(false);
		otherList.gameObject.SetActive(true);
		if(others!=null&&otherList.Count==0){
			UnityEngine.Object temp=Resources.Load("UI/Reward/OtherItem");
			foreach(RewardData tmdata in others){
				GameObject obj=Instantiate(temp) as GameObject;
				obj.name=tmdata.id;
				OtherItemComponent otherItemComponent=obj.GetComponent<OtherItemComponent>();
				otherItemComponent.init(tmdata);
				otherList.AddItem(obj);
			}
			temp=null;
			Resources.UnloadUnusedAssets();
		}
	}
	
	public void removeItemFromGiftList(UIListItemContainer container){
		giftList.RemoveItem(container,true);
	}
	
	public void removeItemFromOtherList(UIListItemContainer container){
		otherList.RemoveItem(container,true);
	}
	
	private void bgButtonOnClick(){
		MenuManager.getMenuManager().hideRewardsView();
	}
	
	/// <summary>
	/// Each tab handler acts only on a real change of tab, so clicking the current tab again does
	/// nothing.
	/// </summary>
	public void taskTabButtonOnClick(){
		if(currentTab!=0){
			currentTab=0;
			initTaskView();
		}
	}
	
	public void giftTabButtonOnClick(){
		if(currentTab!=1){
			currentTab=1;
			initGiftView();
		}
	}
	
	public void otherTabButtonOnClick(){
		if(currentTab!=2){
			currentTab=2;
			initOtherView();
		}
	}
	
}
