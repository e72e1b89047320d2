/*
 * Forwards font, material and text to the SpriteText on the same object, which Awake caches.
 * setFont calls SpriteText.SetFont only when the current font or material differs from the
 * requested pair.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class TitleTextComponent : MonoBehaviour
{
    SpriteText spriteText;

    void Awake()
    {
        spriteText = GetComponent<SpriteText>();
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setFont(TextAsset font, Material material)
    {
        if (spriteText.font != font || spriteText.renderer.material != material)
        {
            spriteText.SetFont(font, material);
        }
    }

    #region
    public TextAsset TitleFont
    {
        set
        {
            spriteText.font = value;
        }
        get
        {
            return spriteText.font;
        }
    }

    public Material TitleMaterial
    {
        set
        {
            // This writes the renderer's shared material directly rather than going through
            // SpriteText.SetFont.
            renderer.sharedMaterial = value;
        }
        get
        {
            return renderer.sharedMaterial;
        }
    }

    public string Text
    {
        set
        {
            spriteText.Text = value;
        }
        get
        {
            return spriteText.Text;
        }
    }
    #endregion
}
