// Replaces the UI kit's (EZ GUI) SimpleSprite: a quad showing one area of a texture.
using UnityEngine;

public class SimpleSprite : SpriteRoot
{
	public Vector2 lowerLeftPixel;
	public Vector2 pixelDimensions;
	public Texture2D texture;
	public Rect uvRect = new Rect(0, 0, 1, 1);

	public void Setup(float w, float h, Vector2 lowerleftPixel, Vector2 pixeldimensions)
	{
		SetSize(w, h);
		lowerLeftPixel = lowerleftPixel;
		pixelDimensions = pixeldimensions;
	}

	public void SetTexture(Texture2D tex)
	{
		texture = tex;
	}

	public void SetUVs(Rect uv)
	{
		uvRect = uv;
	}
}
