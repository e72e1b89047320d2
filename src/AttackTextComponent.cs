/*
 * Shows a number or a text on this object's SpriteText, and Start destroys the object half a
 * second later.
 */
using UnityEngine;

public class AttackTextComponent : MonoBehaviour {
    SpriteText contentText;
	void Start () {
        Destroy(gameObject, 0.5f);
	}
	
	// game loop
	void Update () {

	}

    /// <summary>
    /// Fetches the SpriteText itself instead of relying on Start, so the text can be set straight
    /// after the object is created.
    /// </summary>
    public void init(int count)
    {
        contentText = GetComponent<SpriteText>();
        contentText.Text = count.ToString();
    }

    public void init(string showTxt)
    {
        contentText = GetComponent<SpriteText>();
        contentText.Text = showTxt;
    }
}
