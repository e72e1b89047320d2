/*
 * Serves localized strings from a key=value TextAsset and pushes them, with a shared font and
 * material, into NormalTextComponent instances. Awake fills the dictionary, so lookups work before
 * any Start. Start measures a child TextMesh's rendered bounds as perSize, the size unit text
 * components use for wrapping, then hides that sample by scaling it to zero. Each setter assigns
 * Text last, because setting Text rewraps at once with the perSize already given.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class NormalLanguageComponent : MonoBehaviour
{
    public Material material;
    public Font font;
    public Vector3 perSize;
    public TextAsset languageText;
    public float fontSize = 10;
    Dictionary<string, string> fontDic = new Dictionary<string, string>();

    void Awake()
    {
        loadFontTextFile();
    }

    // Use this for initialization
    void Start()
    {
        TextMesh t = base.GetComponentInChildren<TextMesh>();
        this.perSize = t.renderer.bounds.size;
        t.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setText(NormalTextComponent textComponent, string text)
    {
        if (textComponent.NormalFont != font || textComponent.NormalMaterial != material)
        {
            textComponent.NormalFont = font;
            textComponent.NormalMaterial = material;
        }
        // The measured size is scaled by the target's character size over fontSize. With fontSize
        // 10 and CharacterSize 5, each character counts as half the measured size.
        textComponent.perSize = this.perSize * textComponent.CharacterSize / fontSize;
        textComponent.Text = text;
    }

    public void setTextWithKey(NormalTextComponent textComponent, string key)
    {
        if (textComponent.NormalFont != font || textComponent.NormalMaterial != material)
        {
            textComponent.NormalFont = font;
            textComponent.NormalMaterial = material;
        }
        if (string.IsNullOrEmpty(key))
        {
            textComponent.Text = string.Empty;
            return;
        }
        if (fontDic.ContainsKey(key))
        {
            // Unlike setText, keyed text uses the unscaled perSize and records fontSize on the
            // target.
            textComponent.StandardCharacterSize = fontSize;
            textComponent.perSize = this.perSize;
            textComponent.Text = fontDic[key];
        }
        else
        {
            // A missing key only logs, and the component keeps whatever text it showed before.
            Debug.LogError("The key :" + key + " not found!");
        }
    }

    public void setTextWithKey(NormalTextComponent textComponent, string key, string[] parameters)
    {
        if (fontDic.ContainsKey(key) == false)
        {
            Debug.LogError("The key :" + key + " not found!");
            return;
        }
        string content = fontDic[key];
        if (textComponent.NormalFont != font)
        {
            textComponent.NormalFont = font;
        }
        if (textComponent.NormalMaterial != material)
        {
            textComponent.NormalMaterial = material;
        }
        StringBuilder sb = new StringBuilder();
        // Placeholders such as {0} in the stored string are filled from parameters in order. A
        // placeholder beyond the supplied count makes AppendFormat throw FormatException.
        sb.AppendFormat(content, parameters);
        textComponent.perSize = this.perSize;
        textComponent.Text = sb.ToString();
    }

    public string getNromalText(string key)
    {
        if (fontDic.ContainsKey(key))
        {
            return fontDic[key];
        }
        Debug.LogError("The key :" + key + " not found!");
        return string.Empty;
    }

    public string getTextContent(string key, string[] parameters)
    {
        if (fontDic.ContainsKey(key) == false)
        {
            Debug.LogError("The key :" + key + " not found!");
            return string.Empty;
        }
        string content = fontDic[key];
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat(content, parameters);
        return sb.ToString();
    }

    void loadFontTextFile()
    {
        fontDic.Clear();

        // Each line feed becomes '@' before splitting, so an '@' inside the file also ends a line.
        // A trailing carriage return is removed later by Trim.
        string[] contents = languageText.text.Replace("\n", "@").Split('@');
        int lineNo = 1;
        foreach (string content in contents)
        {
            // Only a '#' in the very first column marks a comment, so indented '#' lines are
            // parsed as entries.
            if (content.StartsWith("#"))
            {
                lineNo++; continue;
            }
            if (content.Trim().Length == 0)
            {
                lineNo++; continue;
            }
            string[] temps = content.Split('=');
            // Only lines with exactly one '=' count. 'title = Hello' maps title to Hello, while
            // 'a=b=c' or a line without '=' is skipped silently.
            if (temps.Length == 2)
            {
                // The first definition of a key wins, and later duplicates are only logged.
                if (!fontDic.ContainsKey(temps[0].Trim()))
                {
                    fontDic.Add(temps[0].Trim(), temps[1].Trim());
                }
                else
                {
                    Debug.Log(temps[0].Trim() + " exist");
                }
            }
            lineNo++;
        }
    }
}
