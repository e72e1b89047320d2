/*
 * Shows a string on the attached TextMesh and, when maxLineWidth is positive, wraps it by
 * estimated width. Assigning Text or CharacterSize reruns updateText, while the font and material
 * setters only forward to the TextMesh and renderer. Awake caches the TextMesh that every member
 * relies on, and Start renders any text set before it.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
[RequireComponent(typeof(MeshRenderer))]
public class NormalTextComponent : MonoBehaviour
{
    public bool isMultipleLine;

    TextMesh textMesh;
    string text;
    /// <summary>
    /// A value of 0 or less turns wrapping off and shows the text unchanged.
    /// </summary>
    public float maxLineWidth = -1;
    public Vector3 perSize = Vector3.one;
    public float StandardCharacterSize = 10;
    string AlphaChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890\"!`?'.,;:()[]{}<>|/@\\^$-%+=#_&~* ";

    void Awake()
    {
        textMesh = GetComponent<TextMesh>();
    }

    // Use this for initialization
    void Start()
    {
        updateText();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateText()
    {
        if (string.IsNullOrEmpty(text))
        {
            textMesh.text = string.Empty;
            return;
        }
        if (maxLineWidth <= 0)
        {
            textMesh.text = text;
            return;
        }

        string currentContent = string.Empty;
        string currentLine = string.Empty;
        float currentWidth = 0;
        float charWidth = 0;
        foreach (char c in text)
        {
            // Characters listed in AlphaChars count as one perSize.x wide; every other character,
            // such as a CJK glyph, counts as two.
            if (isAlphaChar(c))
            {
                charWidth = perSize.x;
            }
            else
            {
                charWidth = 2 * perSize.x;
            }
            // A break falls before whichever character would push the line past maxLineWidth, not
            // at word boundaries. With perSize.x 1 and maxLineWidth 5, 'abcdefg' becomes 'abcde'
            // and 'fg'.
            if ((currentWidth + charWidth) > maxLineWidth)
            {
                currentLine += System.Environment.NewLine;
                currentContent += currentLine;
                currentLine = string.Empty;
                currentWidth = 0;
            }
            currentLine += c;
            currentWidth += charWidth;
        }
        currentContent += currentLine;
        textMesh.text = currentContent;
    }

    #region
    public Font NormalFont
    {
        set
        {
            textMesh.font = value;
        }
        get
        {
            return textMesh.font;
        }
    }

    public Material NormalMaterial
    {
        set
        {
            renderer.sharedMaterial = value;
        }
        get
        {
            return renderer.sharedMaterial;
        }
    }

    public float CharacterSize
    {
        set
        {
            textMesh.characterSize = value;
            updateText();
        }
        get
        {
            return textMesh.characterSize;
        }
    }

    public string Text
    {
        set
        {
            text = value;
            updateText();
        }
        get
        {
            return text;
        }
    }

    #endregion

    bool isAlphaChar(char c)
    {
        return AlphaChars.IndexOf(c) >= 0;
    }
}
