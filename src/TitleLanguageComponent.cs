/*
 * Loads key=value strings from languageText in Awake and writes them into TitleTextComponent
 * instances, applying the fontText definition and material before the text. The file format
 * matches NormalLanguageComponent: '#' in the first column marks a comment, blank lines are
 * skipped, lines need exactly one '=' and the first value for a key is kept. Unlike the plain-text
 * keyed setters, a missing key here also clears the target's text.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class TitleLanguageComponent : MonoBehaviour
{    
    public Material material;
    public TextAsset fontText;
    public TextAsset languageText;
    
    Dictionary<string, string> fontDic = new Dictionary<string, string>();

    void Awake()
    {
        loadFontTextFile();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setTitleText(TitleTextComponent textComponent, string text)
    {
        textComponent.setFont(fontText, material);
        textComponent.Text = text;
    }

    public void setTitleTextWithKey(TitleTextComponent textComponent, string key)
    {
        // Only null clears the text without a lookup; an empty key goes through the normal
        // dictionary lookup.
        if (key == null)
        {
            textComponent.Text = string.Empty;
            return;
        }
        textComponent.setFont(fontText, material);
        if (fontDic.ContainsKey(key))
        {
            textComponent.Text = fontDic[key];
        }
        else
        {
            textComponent.Text = string.Empty;
            Debug.LogError("The key :" + key + " not found!");
        }
    }

    public void setTitleTextWithKey(TitleTextComponent textComponent, string key, string[] parameters)
    {
        textComponent.setFont(fontText, material);
        if (fontDic.ContainsKey(key) == false)
        {
            textComponent.Text = string.Empty;
            Debug.LogError("The key :" + key + " not found!");
            return;
        }
        string content = fontDic[key];
        // With null parameters the stored string is shown as is, braces included. Otherwise
        // placeholders like {0} are filled, and too few parameters make AppendFormat throw
        // FormatException.
        if (parameters == null)
        {
            textComponent.Text = content;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(content, parameters);
            textComponent.Text = sb.ToString();
        }
    }

    public string getTextContent(string key)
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

        // Replacing line feeds with '@' before splitting means an '@' in the file also ends a
        // line.
        string[] contents = languageText.text.Replace("\n", "@").Split('@');
        int lineNo = 1;
        foreach (string content in contents)
        {
            if (content.StartsWith("#"))
            {
                lineNo++; continue;
            }
            if (content.Trim().Length == 0)
            {
                lineNo++; continue;
            }
            string[] temps = content.Split('=');
            // 'name = Hero' becomes the pair name and Hero; lines with no '=' or with several are
            // skipped.
            if (temps.Length == 2)
            {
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
