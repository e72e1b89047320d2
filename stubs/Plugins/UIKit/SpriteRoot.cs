// Replaces the UI kit's (EZ GUI) SpriteRoot, the base of sprites and controls: their size in world units.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}
}
