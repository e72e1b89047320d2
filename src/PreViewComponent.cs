/*
 * Shows, for six hero stats, how much a previewed property set differs from the current one as
 * signed labels. For each stat, preview subtracts the current value from the previewed value and
 * writes the result through the language component. Gains are colored with the shared add color,
 * losses with the minus color, and a zero difference clears the label. cancelPreview blanks all
 * six labels.
 */
using UnityEngine;

using JsonFx.Json;

public class PreViewComponent : MonoBehaviour {
	
	public TitleTextComponent forceText;
	
	public TitleTextComponent defenseText;
	
	public TitleTextComponent bloodText;
	
	public TitleTextComponent magicText;
	
	public TitleTextComponent hitText;
	
	public TitleTextComponent critText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Blanks the text only; colors are left as they were, and preview sets them again before
	/// writing any non-empty value.
	/// </summary>
	public void cancelPreview() {
		LanguagePackageComponent.getLanguageComponent().setText(forceText, string.Empty);
		LanguagePackageComponent.getLanguageComponent().setText(defenseText, string.Empty);
		LanguagePackageComponent.getLanguageComponent().setText(bloodText, string.Empty);
		LanguagePackageComponent.getLanguageComponent().setText(magicText, string.Empty);
		LanguagePackageComponent.getLanguageComponent().setText(hitText, string.Empty);
		LanguagePackageComponent.getLanguageComponent().setText(critText, string.Empty);
	}
	
	/// <summary>
	/// Both arguments must be non-null. For example, current force 10 and preview force 13 give
	/// "+3" in the add color, and 13 to 10 gives "-3" in the minus color.
	/// </summary>
	public void preview(HeroPropertyComponent currentProperty, HeroPropertyComponent previewProperty) {
		int forceValue = previewProperty.getForce() - currentProperty.getForce();
		if(forceValue > 0) {
			// The plus sign is added by hand because int.ToString only prefixes negatives.
			LanguagePackageComponent.getLanguageComponent().setText(forceText, "+" + forceValue);
			SpriteText sprite = forceText.GetComponent<SpriteText>();
			// Each label's object must also carry a SpriteText, which receives the color.
			sprite.SetColor(Constrant.PropertyAdd);
		} else if(forceValue < 0) {
			LanguagePackageComponent.getLanguageComponent().setText(forceText, forceValue.ToString());
			SpriteText sprite = forceText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyMinus);
		} else {
			// Equal values clear the label rather than showing "+0" or "0".
			LanguagePackageComponent.getLanguageComponent().setText(forceText, string.Empty);
		}
		
		int defenseValue = previewProperty.getDefense() - currentProperty.getDefense();
		if(defenseValue > 0) {
			LanguagePackageComponent.getLanguageComponent().setText(defenseText, "+" + defenseValue);
			SpriteText sprite = defenseText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyAdd);
		} else if(defenseValue < 0) {
			LanguagePackageComponent.getLanguageComponent().setText(defenseText, defenseValue.ToString());
			SpriteText sprite = defenseText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyMinus);
		} else {
			LanguagePackageComponent.getLanguageComponent().setText(defenseText, string.Empty);
		}
		
		// Blood, magic, hit and crit repeat the force pattern one stat at a time, so a change to
		// the sign or color rule has to be made in all six blocks.
		int bloodValue = previewProperty.getBlood() - currentProperty.getBlood();
		if(bloodValue > 0) {
			LanguagePackageComponent.getLanguageComponent().setText(bloodText, "+" + bloodValue);
			SpriteText sprite = bloodText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyAdd);
		} else if(bloodValue < 0) {
			LanguagePackageComponent.getLanguageComponent().setText(bloodText, bloodValue.ToString());
			SpriteText sprite = bloodText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyMinus);
		} else {
			LanguagePackageComponent.getLanguageComponent().setText(bloodText, string.Empty);
		}
		
		int magicValue = previewProperty.getMagic() - currentProperty.getMagic();
		if(magicValue > 0) {
			LanguagePackageComponent.getLanguageComponent().setText(magicText, "+" + magicValue);
			SpriteText sprite = magicText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyAdd);
		} else if(magicValue < 0) {
			LanguagePackageComponent.getLanguageComponent().setText(magicText, magicValue.ToString());
			SpriteText sprite = magicText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyMinus);
		} else {
			LanguagePackageComponent.getLanguageComponent().setText(magicText, string.Empty);
		}
		
		
		int hitValue = previewProperty.getHit() - currentProperty.getHit();
		if(hitValue > 0) {
			LanguagePackageComponent.getLanguageComponent().setText(hitText, "+" + hitValue);
			SpriteText sprite = hitText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyAdd);
		} else if(hitValue < 0) {
			LanguagePackageComponent.getLanguageComponent().setText(hitText, hitValue.ToString());
			SpriteText sprite = hitText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyMinus);
		} else {
			LanguagePackageComponent.getLanguageComponent().setText(hitText, string.Empty);
		}
		
		// Crit is the last stat; nothing is returned, and the result exists only in the labels.
		int critValue = previewProperty.getCrit() - currentProperty.getCrit();
		if(critValue > 0) {
			LanguagePackageComponent.getLanguageComponent().setText(critText, "+" + critValue);
			SpriteText sprite = critText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyAdd);
		} else if(critValue < 0) {
			LanguagePackageComponent.getLanguageComponent().setText(critText, critValue.ToString());
			SpriteText sprite = critText.GetComponent<SpriteText>();
			sprite.SetColor(Constrant.PropertyMinus);
		} else {
			LanguagePackageComponent.getLanguageComponent().setText(critText, string.Empty);
		}
	}
}
