/*
 * One tab per gift pack: it shows the icon_tab1 texture when selected and icon_tab2 otherwise, and
 * asks GiftPackComponent to load its pack's detail when clicked.
 */
using UnityEngine;

public class GiftPackTabComponent : MonoBehaviour {
	public DynamicImageComponent imageSprite;
	
	public UIRadioBtn tabBtn;
	public SimpleSprite imageOn;
	public SimpleSprite imageOff;
	
	private GiftPackageData data;
	
	private Texture2D t1 = null;
	private Texture2D t2 = null;
	

	// Use this for initialization
	void Start () {
		
		tabBtn.scriptWithMethodToInvoke = this;
		tabBtn.methodToInvoke = "tabBtnOnClick";
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Takes the state from the radio button's Value, so it has to run after the selection changes,
	/// as loadDetail does.
	/// </summary>
	public void updateBtnState() {
		if (tabBtn.Value) {
			selectOn();
		}
		else {
			selectOff();
		}
	}
	
	private void tabBtnOnClick() {
		GiftPackComponent tmp = FindObjectOfType(typeof(GiftPackComponent)) as GiftPackComponent;
		tmp.loadDetail(data);
	}
	
	public void init(GiftPackageData tmpData, bool selected){
		data = tmpData;

		GiftPackComponent tmp = FindObjectOfType(typeof(GiftPackComponent)) as GiftPackComponent;
		
		t1 = tmp.getTexture(data.icon_tab1);
		t2 = tmp.getTexture(data.icon_tab2);
		
		imageOn.SetTexture(t1);
		imageOff.SetTexture(t2);
		
		// Value is set here and the images are switched directly, because updateBtnState only runs
		// on a later loadDetail.
		tabBtn.Value = selected;
		if (selected) {
			selectOn();
		}
		else {
			selectOff();
		}
	}
	
	private void selectOn() {
		imageOn.gameObject.SetActive(true);
		imageOff.gameObject.SetActive(false);
	}
	
	private void selectOff() {
		imageOn.gameObject.SetActive(false);
		imageOff.gameObject.SetActive(true);
	}
	
}
