// Stand-in for the Smart Localization asset's LanguageManager: texts from the key=value file Resources/Language.txt.
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    static LanguageManager instance;
    Dictionary<string, string> texts;

    // Made on first use and kept across scenes, as the asset does.
    public static LanguageManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("LanguageManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<LanguageManager>();
            }
            return instance;
        }
    }

    // A key with no text gives the key itself.
    public string GetTextValue(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            TextAsset file = Resources.Load("Language") as TextAsset;
            foreach (string line in file == null ? new string[0] : file.text.Split('\n'))
            {
                string[] pair = line.TrimEnd('\r').Split(new[] { '=' }, 2);
                if (pair.Length == 2)
                {
                    texts[pair[0].Trim()] = pair[1].Trim();
                }
            }
        }
        string text;
        if (texts.TryGetValue(key, out text))
        {
            return text;
        }
        Debug.LogWarning("LanguageManager: no text for " + key);
        return key;
    }
}
