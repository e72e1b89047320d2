/*
 * Drives two cameras that frame a hero preview, and reloads the hero's weapon and armor through
 * HeroShowComponent. Each show method turns on one camera and turns off the other. It places that
 * camera's viewport from a rectangle given relative to the screen center and scaled by
 * Constrant.SCREEN_FACTER, then calls normalState. changeEquipment and the preview methods take
 * weapon and armor keys and levels from Constrant.currentInfo.hero, except for the part being
 * previewed, and run loadHero. Its isChanging flag makes further requests return at once until the
 * component's load finishes.
 */
using UnityEngine;
using System.Collections;

public class HeroShowManager : MonoBehaviour {
	public Camera equipmentCamera;
	public Camera skillCamera;
	private bool isChanging;
	public HeroShowComponent showComponent;

	/// <summary>
	/// The equipment load runs only when Constrant.currentInfo is set, because changeEquipment
	/// reads its hero without checking.
	/// </summary>
	void Start(){
		skillCamera.gameObject.SetActive(false);
		equipmentCamera.gameObject.SetActive(false);

		if( Constrant.currentInfo!=null ){
			changeEquipment();
		}

	}

	void Update () {
	
	}

	public void hideAllCamera(){
		skillCamera.gameObject.SetActive(false);
		equipmentCamera.gameObject.SetActive(false);
	}
	public void showHeroEquipmentCamera(Vector3 center, float width, float height){
		skillCamera.gameObject.SetActive(false);
		equipmentCamera.gameObject.SetActive(true);

		// Adding half the screen size turns center-relative values into corner-based pixel values.
		// For example, with screen 960 by 640, center (0,0), width 200, height 100 and factor 1,
		// the rect is x 380, y 270, 200 by 100.
		Rect rect = new Rect(center.x-width/2+Constrant.SCREEN_WIDTH/2,center.y-height/2+Constrant.SCREEN_HEIGHT/2,width,height);
		rect.x = rect.x * Constrant.SCREEN_FACTER;
		rect.y = rect.y * Constrant.SCREEN_FACTER;
		rect.width = rect.width * Constrant.SCREEN_FACTER;
		rect.height = rect.height * Constrant.SCREEN_FACTER;
		equipmentCamera.pixelRect = rect;

		showComponent.normalState();
	}
	public void showHeroSkillCamera(Vector3 center, float width, float height){
		skillCamera.gameObject.SetActive(true);
		
		Rect rect = new Rect(center.x-width/2+Constrant.SCREEN_WIDTH/2,center.y-height/2+Constrant.SCREEN_HEIGHT/2,width,height);
		rect.x = rect.x * Constrant.SCREEN_FACTER;
		rect.y = rect.y * Constrant.SCREEN_FACTER;
		rect.width = rect.width * Constrant.SCREEN_FACTER;
		rect.height = rect.height * Constrant.SCREEN_FACTER;
		skillCamera.pixelRect = rect;

		equipmentCamera.gameObject.SetActive(false);
			
		showComponent.normalState();
	}
	/// <summary>
	/// Same setup as showHeroSkillCamera, reusing the skill camera.
	/// </summary>
	public void showHeroTalentCamera(Vector3 center, float width, float height){
		skillCamera.gameObject.SetActive(true);
		
		Rect rect = new Rect(center.x-width/2+Constrant.SCREEN_WIDTH/2,center.y-height/2+Constrant.SCREEN_HEIGHT/2,width,height);
		rect.x = rect.x * Constrant.SCREEN_FACTER;
		rect.y = rect.y * Constrant.SCREEN_FACTER;
		rect.width = rect.width * Constrant.SCREEN_FACTER;
		rect.height = rect.height * Constrant.SCREEN_FACTER;
		skillCamera.pixelRect = rect;
		
		equipmentCamera.gameObject.SetActive(false);
		
		showComponent.normalState();
	}
	
	public void showSkill(string key){
		showComponent.showHeroSkill(key);
	}


	public void changeEquipment(){
		if(isChanging==true){
			return;
		}
		
		string weaponid = Constrant.currentInfo.hero.weapon_key;
		int weaponLevel = Constrant.currentInfo.hero.getCurrentWeaponLevel();
		string armorid = Constrant.currentInfo.hero.armor_key;
		int armorLevel = Constrant.currentInfo.hero.getCurrentArmorLevel();
		StartCoroutine( loadHero(weaponid,weaponLevel,armorid,armorLevel) );
	}
	
	/// <summary>
	/// Keeps the hero's current armor; a request made during a load is dropped, not queued.
	/// </summary>
	public void previewWeapon(string weaponid,int weaponLevel){
		if(isChanging==true){
			return;
		}
		
		string armorid = Constrant.currentInfo.hero.armor_key;
		int armorLevel = Constrant.currentInfo.hero.getCurrentArmorLevel();
		StartCoroutine( loadHero(weaponid,weaponLevel,armorid,armorLevel) );
	}
	public void previewArmor(string armorid,int armorLevel){
		if(isChanging==true){
			return;
		}
		
		string weaponid = Constrant.currentInfo.hero.weapon_key;
		int weaponLevel = Constrant.currentInfo.hero.getCurrentWeaponLevel();
		StartCoroutine( loadHero(weaponid,weaponLevel,armorid,armorLevel) );
	}
	
	/// <summary>
	/// StartCoroutine runs this body up to its first yield, so isChanging is already true when the
	/// caller returns. It is cleared only after the component's coroutine completes.
	/// </summary>
	IEnumerator loadHero(string weaponid,int weaponLevel,string armorid,int armorLevel){
		isChanging = true;
		yield return StartCoroutine( showComponent.startloadHero(weaponid,weaponLevel,armorid,armorLevel) );
		isChanging = false;
	}
	
}
