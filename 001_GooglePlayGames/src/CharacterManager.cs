/*
 * Tracks which characters are purchased and which one is selected, and stores both in PlayerPrefs.
 * Each CharacterInfo stores its purchased flag under its own name. The manager stores the index
 * under "CharacterIndex". Start loads both, then reapplies the selection, which activates only the
 * chosen character and saves again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


[Serializable]
public class CharacterInfo
{
    public bool purchased;
    public GameObject character;
    public CharacterShopItem shopItem;
    public string name = "Name";


    public void Save()
    {
        
        PlayerPrefs.SetInt(name, purchased ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void Load()
    {
        // Without a saved key, the inspector value is kept, so characters marked purchased there
        // stay purchased on first run.
        if (PlayerPrefs.HasKey(name))
        {
            purchased = PlayerPrefs.GetInt(name, purchased ? 1 : 0) == 1;
        }
    }
}

public class CharacterManager : MonoBehaviour
{
    public List<CharacterInfo> characters;
    public int selectedCharacter;

    public static CharacterManager Find()
    {
        return Finder.Find<CharacterManager>();
    }

    void Start()
    {
       
        Load();
        SetSelected(selectedCharacter);
    }

    public void SetSelected(int index)
    {
        Debug.Log("SelectCharacter: " + index);
        // An unpurchased index leaves the selection and active character unchanged, but Save still
        // runs.
        if (characters[index].purchased)
        {
            selectedCharacter = index;
            for (int i = 0; i < characters.Count;i++)
            {
               characters[i].character.SetActive(i == index);
            }
        }
        Save();
    }

    public void Save()
    {
        foreach (var charactersInfo in characters)
        {
            charactersInfo.Save();
        }
        PlayerPrefs.SetInt("CharacterIndex", selectedCharacter);
        PlayerPrefs.Save();
    }

    public void Load()
    {
        foreach (var charactersInfo in characters)
        {
            charactersInfo.Load();
        }
        selectedCharacter = PlayerPrefs.GetInt("CharacterIndex", 0);
    }
}
