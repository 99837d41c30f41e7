/*
 * Holds the block prefab array and serves entries by index. When a ResourceLoader is found,
 * ChechResources replaces each entry with the loaded asset of the same name. Every entry must
 * therefore be non-null, because its name is read.
 */
using UnityEngine;

public class WorldBlockGenerator : MonoBehaviour 
{
	#region Variables

    public GameObject[] blocks;

	private static WorldBlockGenerator worldBlockGeneratorReference = null;

	#endregion
	#region Methods

    public void ChechResources()
    {
        ResourceLoader resourceLoader = Finder.Find<ResourceLoader>();
        if(resourceLoader)
        {
            for (int i = 0; i < blocks.Length; ++i) 
            {
                blocks[i] = (GameObject)resourceLoader.LoadAsset(blocks[i].name);
            }
        }
    }

	public static WorldBlockGenerator Find()
	{
		return Finder.Find<WorldBlockGenerator>();
	}
	
	public GameObject GetBlockByIndex(int index)
	{
		return blocks[index];
	}
	
	public int GetBlockCount()
	{
		return blocks.Length;
	}
	
	#endregion
}
