/*
 * Preview tool that cycles through block prefabs and through the schemes each block lists in a
 * child SchemeManager, using context menu items or on-screen arrow buttons. Only one block
 * instance and one scheme instance exist at a time. ShowBlock destroys the old block before
 * spawning the next one, and SpawnScheme removes and destroys the old scheme before it
 * instantiates the chosen one and initialises it with the current block. Changing the block always
 * resets to scheme 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlocksList : MonoBehaviour 
{
    public Block[] blocks;
    private Block current;
    private int currentID = 0;
    private BlockScheme currentScheme;
    private int currentSchemeID = 0;

    void Start()
    {
        ShowBlock(0);
        SpawnScheme(0);
    }

    void ShowBlock(int id)
    {
        currentID = id;
        if(current)
            Destroy(current.gameObject);

        current = Instantiate(blocks[id], Vector3.zero, Quaternion.identity) as Block;
    }

    [ContextMenu("NextBlock")]
    public void Next()
    {
        currentSchemeID = 0;
        ShowBlock((currentID + 1) % blocks.Length);
        SpawnScheme(currentSchemeID);
    }

    [ContextMenu("PrevBlock")]
    public void Previous()
    {
        currentSchemeID = 0;
        var id = currentID - 1;
        if (currentID - 1 < 0)
            id = blocks.Length - currentID - 1;

        ShowBlock(id);
        SpawnScheme(currentSchemeID);
    }


    public void SpawnScheme(int id)
    {
        currentSchemeID = id;
        if(currentScheme)
        {
            currentScheme.Remove(current);
            Destroy(currentScheme.gameObject);
        }

        var schemeManager = current.GetComponentInChildren<SchemeManager>();
        // A block without a SchemeManager child gets no new scheme.
        if(schemeManager)
        {
            currentScheme = Instantiate(schemeManager.schemes[id], Vector3.zero, Quaternion.identity) as BlockScheme;
            currentScheme.Init(current); 
        }      
    }


    [ContextMenu("NextScheme")]
    public void NextScheme()
    {
        // Wraps past the last scheme: with 3 schemes and index 2 this gives 0.
        var id = (currentSchemeID + 1) % current.GetComponentInChildren<SchemeManager>().schemes.Count;
        SpawnScheme(id);
    }


    [ContextMenu("PrevScheme")]
    public void PreviousScheme()
    {
        var id = currentSchemeID - 1;
        if (currentSchemeID - 1 < 0)
            id = current.GetComponentInChildren<SchemeManager>().schemes.Count - currentSchemeID - 1;

        SpawnScheme(id);
    }

    void OnGUI()
    {
        // Scales the GUI with screen width: a screen 1200 pixels wide gives a factor of 6.
        GUI.matrix = Matrix4x4.Scale(Vector3.one * 3.0f * Screen.width / 600.0f);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("<"))
            Previous();

        GUILayout.Label(current.name, GUILayout.MaxWidth(150));
        if (GUILayout.Button(">"))
            Next();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("<"))
            PreviousScheme();

        if (currentScheme)
            GUILayout.Label("Name: " + currentScheme.name + "| Entry point: " + currentScheme.enterPoint, GUILayout.MaxWidth(150));
        if (GUILayout.Button(">"))
            NextScheme();
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
}
