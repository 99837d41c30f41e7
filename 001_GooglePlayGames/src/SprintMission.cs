/*
 * Runs a race to the mission's end block. While the mission runs, reaching endBlock succeeds, and
 * entering a block outside sequence other than the entry block fails.
 */
using System.Linq;
using UnityEngine;

public class SprintMission : MissionBehaviour
{	
	public event System.Action<SprintMission, Timer> onTick = delegate {};

	public BlockIdDependendSequence sequence;

	void HandleMovementonBlockChange (MovementState transitioningMovement, Block fromBlock, Block toBlock)
	{
		var worldBlock = WorldEditor.Find().GetWorldBlockAtPoint(toBlock.position);
		
		// The end block is checked first, so reaching it succeeds even when it is not in the
		// sequence.
		if (worldBlock.indexInWorld == mission.endBlock.blockId)
		{
			mission.EndMission(true);
		}
		else
		{
			var inSequence = sequence.blocks.Any((e)=>e.blockId == worldBlock.indexInWorld);
			
			if (!inSequence && worldBlock.indexInWorld != mission.entryBlock.blockId)
			{
				mission.EndMission(false);
			}
		}
	}

	public override void OnMissionStart (Mission sender)
	{
		Hero.Find().movementState.onBlockChange += HandleMovementonBlockChange;
	}
	
	public override void OnMissionEnded (Mission sender, bool success)
	{
		Hero.Find().movementState.onBlockChange -= HandleMovementonBlockChange;
	}
}
