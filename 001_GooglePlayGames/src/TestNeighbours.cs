/*
 * Editor gizmo that marks its position with a sphere. It draws debug lines from the world block
 * there to each neighbour the scene's WorldEditor returns.
 */
using UnityEngine;

public class TestNeighbours : MonoBehaviour 
{
    #region Unity Methods

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(position, 2);

        WorldEditor worldEditor = WorldEditor.Find();

        WorldBlock block = worldEditor.GetWorldBlockAtPoint(position);
        WorldBlock[] neighbours = worldEditor.GetNeighboursToBlockAtPoint(position);

        foreach(WorldBlock neighbour in neighbours)
        {
            Debug.DrawLine(block.position, neighbour.position);
        }
    }

    #endregion
}
