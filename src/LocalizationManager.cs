/*
 * Loads the string table for the device language from the LocalizationText XML resource into a
 * dictionary and hands out strings and fonts to the localization components. The first instance
 * becomes the static Inctance and survives scene loads; later ones remove themselves before
 * loading anything. GetText reads the dictionary and GetFont picks a font from the language chosen
 * while loading, so both depend on Awake having run before other scripts' Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    private static LocalizationManager inctance;
    public static LocalizationManager Inctance { get { return inctance; } } 

    public Font englishFont;
    public Font russianFont;
    public Font chinaFont;
    public Font defaultFont;

    /// <summary>
    /// Starts as "default" and is overwritten in Initialization with the lowercased system language
    /// name, or "english" on fallback.
    /// </summary>
    private string language = DEFAULT;
    private static string RUSSIA = "russian";
    private static string ENGLISH = "english";
    private static string CHINA = "chinese";
    private static string DEFAULT = "default";
    private static string LANGUAGE = "language";

    private Dictionary<string, string> wordDataBase = new Dictionary<string, string>();

    private void Awake()
    {
        if (inctance != null)
        {
            // Destroys only this component, leaving its GameObject in place.
            DestroyImmediate(this);
            return;
        }
        else
        {
            inctance = this;
            DontDestroyOnLoad(gameObject);
        }

        Initialization();
    }
    private void Initialization()
    {
        TextAsset asset = Resources.Load<TextAsset>("LocalizationText");
        XmlDocument document = new XmlDocument();
        document.LoadXml(asset.text);

        // SystemLanguage names lowercase to values such as "russian" or "chinesesimplified"; only
        // exact matches with the string constants select a dedicated font.
        language = Application.systemLanguage.ToString().ToLower();
        
        XmlNode[] nodes = document.GetElementsByTagName(LANGUAGE).Cast<XmlNode>().Where(node => node.Attributes["id"].Value.ToLower().Equals(language.ToLower())).ToArray();

        // No language element has a matching id, so the english table is used; nodes[0] below
        // needs at least one match.
        if (nodes.Length <= 0)
        {
            language = ENGLISH;
            nodes = document.GetElementsByTagName(LANGUAGE).Cast<XmlNode>().Where(node => node.Attributes["id"].Value.ToLower().Equals(ENGLISH)).ToArray();
        }

        // Each child's id attribute becomes the key; Dictionary.Add throws on a repeated id.
        foreach (XmlNode word in nodes[0].ChildNodes)
        {
            string id = word.Attributes["id"].Value;
            string text = word.InnerText;

            wordDataBase.Add(id, text);
        }
    }

    public string GetText(string id)
    {
        string value = string.Empty;
        if (wordDataBase.TryGetValue(id, out value))
        {
            return value;
        }
        else
        {
            // Missing keys are logged and shown as the literal "error" instead of throwing.
            Debug.LogError("no local string with id" + id);
            return "error";
        }
    }

    public Font GetFont()
    {
        Font font;
        
        if (language == ENGLISH)
        {
            font = englishFont;
        }
        else if (language == RUSSIA)
        {
            font = russianFont;
        }
        else if (language == CHINA)
        {
            font = chinaFont;
        }
        else
        {
            font = defaultFont;
        }

        return font;
    }
}
