using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This class handle the event when a character enter and leave from block
/// </summary>
public class BlockEventDispatcher : MonoBehaviour
{
    public BuildNeighbourMap neighbourMap;
    public event Action onBlockChange = () => { };

    List<Block> initialized = new List<Block>();
    private const float BLOCK_SIZE = 24.5f;
    public void Initialize() {
        Finder.Find<MovementState>().onBlockChange += OnBlockChange;
    }

    private void LazyInitBlocks(Block block,List<Block> toInit)
    {
#if UNITY_EDITOR
        Util.EnterTimerTick("lazy initialization", gameObject);
#endif
        for (int i = 0; i < toInit.Count; i++)
        {
            if (!initialized.Contains(toInit[i]))
            {

                toInit[i].Init(block);
                initialized.Add(toInit[i]);
            }
        }
#if UNITY_EDITOR
        Util.LeaveTimerTick("lazy initialization");
#endif
    }

    void OnBlockChange(MovementState movement,Block fromBlock, Block toBlock)
    {
	    if (fromBlock == toBlock)
	    {
	        return;
	    }


        int fromWorldBlockIndex = -1, toWorldBlockIndex = -1;
        if (fromBlock != null)
            fromWorldBlockIndex = WorldEditor.Find().GetWorldBlockAtPoint(fromBlock.position).indexInWorld;
        if (toBlock != null)
            toWorldBlockIndex = WorldEditor.Find().GetWorldBlockAtPoint(toBlock.position).indexInWorld;


        List<Block> toNeighbours = new List<Block>();
        toNeighbours.AddRange(neighbourMap.initNeighbourCache[toBlock]);
	    if (fromBlock && fromWorldBlockIndex != toWorldBlockIndex)
	    {
            foreach (var neighbour in neighbourMap.initNeighbourCache[fromBlock])
            {
                if(neighbour == toBlock)continue;
                neighbour.Remove();
                initialized.Remove(neighbour);
            }
            
            fromBlock.Leave();

            RemoveFrom(fromBlock, toBlock);
	        toNeighbours.Remove(fromBlock);
	    }

	    if (toBlock)
        {
            onBlockChange();
            toBlock.Enter();
        }

        LazyInitBlocks(toBlock, toNeighbours);
    }

	public void SetStartBlock(Block fromBlock, Block toBlock)
    {
        onBlockChange();
        foreach (var block in initialized)
        {
            block.Leave();
            block.Remove();
        }
        initialized.Clear();
        int fromWorldBlockIndex = -1, toWorldBlockIndex = -1;
        if (fromBlock != null)
            fromWorldBlockIndex = WorldEditor.Find().GetWorldBlockAtPoint(fromBlock.position).indexInWorld;
        if (toBlock != null)
            toWorldBlockIndex = WorldEditor.Find().GetWorldBlockAtPoint(toBlock.position).indexInWorld;


        List<Block> toNeighbours = new List<Block>();
        toNeighbours.AddRange(neighbourMap.initNeighbourCache[toBlock]);
        if (fromBlock && fromWorldBlockIndex != toWorldBlockIndex)
        {
            foreach (var neighbour in neighbourMap.initNeighbourCache[fromBlock])
            {
                neighbour.Remove();
            }

            fromBlock.Leave();

            RemoveFrom(fromBlock, toBlock);
            initialized.Remove(fromBlock);
        }

        if (toBlock)
        {
            toBlock.Enter();
        }

        LazyInitBlocks(toBlock, toNeighbours);
        
    }

    void RemoveFrom(Block fromBlock, Block toBlock)
    {
        Block[] toN = neighbourMap.initNeighbourCache[toBlock];
        Block[] fromN = neighbourMap.initNeighbourCache[fromBlock];
        Block[] toRemove = fromN.Where(e => !toN.Contains(e) && e != toBlock && e != fromBlock).ToArray();

        for (int i = 0; i < toRemove.Length; i++)
        {
            initialized.Remove(toRemove[i]);
            toRemove[i].Remove();
        }
    }

}
