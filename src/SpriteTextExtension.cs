using UnityEngine;

/// <summary>
/// Localised text by key on a SpriteText, through the TitleTextComponent beside it.
/// </summary>
public static class SpriteTextExtension
{
	public static void setKey(this SpriteText text, string key)
	{
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(text.GetComponent<TitleTextComponent>(), key);
	}

	public static void setKeyAndParams(this SpriteText text, string key, string[] parameters)
	{
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(text.GetComponent<TitleTextComponent>(), key, parameters);
	}
}
