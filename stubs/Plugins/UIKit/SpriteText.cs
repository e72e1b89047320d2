// Replaces the UI kit's (EZ GUI) SpriteText: a text label drawn with a bitmap font.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;
	public TextAsset font;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetFont(TextAsset newFont, Material fontMaterial)
	{
		font = newFont;
		renderer.sharedMaterial = fontMaterial;
	}
}
