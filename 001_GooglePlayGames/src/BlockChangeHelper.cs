/*
 * Forwards the hero's block changes to culling: on each change it looks up the world index of the
 * old and new blocks by position and passes both to HeroBasedCulling.ChangeBlock.
 */
using UnityEngine;

public class BlockChangeHelper : MonoBehaviour 
{
	
	void Start () 
    {
        Hero.Find().movementState.onBlockChange += (arg1, oldBlock, newBlock) =>
            {
                var oldId = WorldEditor.Find().GetWorldBlockAtPoint(oldBlock.position).indexInWorld;
                var newId = WorldEditor.Find().GetWorldBlockAtPoint(newBlock.position).indexInWorld;

                HeroBasedCulling.ChangeBlock(oldId, newId);
            };
	}
	
	void Update () {
	
	}
}
