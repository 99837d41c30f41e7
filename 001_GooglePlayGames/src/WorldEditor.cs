using UnityEngine;

/// <summary>
/// Builds and queries a cube-shaped world. Each entry in sides is one face, tiled by a size-by-size
/// grid of WorldBlock children spaced blockSize apart. Generate fills blocks face by face, and
/// GetWorldBlockAtPoint maps a point back into that array. Both share the index layout
/// side*size*size + x*size + z, so changing one means changing the other. A point's face is the
/// side whose normal best matches its direction from the editor's position. Its cell then comes
/// from the offsets along that face's right and forward axes. Neighbour lookup probes points just
/// past each edge of a block.
/// </summary>
public class WorldEditor : MonoBehaviour 
{
	#region Variables

	public int size = 4;
	
	public float blockSize = 10;
    
	public WorldBlock[] blocks;

    /// <summary>
    /// One face: normal selects it, grid x grows along right, and grid z grows against forward.
    /// </summary>
    [System.Serializable]
    public class CubeSide
    {
        public string name;
        public Vector3 normal;
        public Vector3 forward;
        public Vector3 right;
    }

    public CubeSide[] sides;

	#endregion
    #region Static Methods

    public static WorldEditor Find()
    {
        return Finder.Find<WorldEditor>();
    }

    #endregion
    #region Methods

    #region Editor

    [ContextMenu("SetIndices")]
    void SetIndices()
    {
        // Makes indexInWorld equal each block's array slot, the id GetBlockWithWorldID takes.
        for(int i = 0; i < blocks.Length; i++)
        {
            blocks[i].indexInWorld = i;
        }
    }

    #endregion

    public Block GetBlockWithWorldID(int id)
    {
        // Needs an activated block; instance stays null until WorldBlock.Activate spawns it.
        return blocks[id].instance.GetComponent<Block>();
    }

    public Block GetBlockInPoint(Vector3 point)
    {
        return GetWorldBlockAtPoint(point).instance.GetComponent<Block>();
    }

    public WorldBlock GetWorldBlockAtPoint(Vector3 point)
    {
        Vector3 direction = (point - position).normalized;

        // maxCosAlpha starts at 0, so only faces less than 90 degrees from the direction can win.
        // A point at the centre gives a zero direction, so the method returns null.
        int side = -1;
        float maxCosAlpha = 0;

        for(int i = 0; i < sides.Length; i++)
        {
            float cosAlpha = Vector3.Dot(sides[i].normal, direction);
            if(cosAlpha > maxCosAlpha)
            {
                maxCosAlpha = cosAlpha;
                side = i;
            }
        }

        if(side >= 0)
        {
            CubeSide cubeSide = sides[side];
            // Shifts the right offset by half the face width so it spans 0..size*blockSize, then
            // divides it into cells. With size 4, blockSize 10 and offset 12: (12+20)/10 = 3. An
            // exact far edge gives 40/10 = 4, which the outer clamp turns into 3.
            int x = Mathf.Clamp((int)(Mathf.Clamp(GetMaxAxisValue(Vector3.Scale(point - position, cubeSide.right)) + size * blockSize / 2, 0, size * blockSize) / blockSize), 0, size - 1);
            // z runs the opposite way, from half the width minus the forward offset. A forward
            // offset of 12 gives (20-12)/10 = 0.8, which becomes cell 0.
            int z = Mathf.Clamp((int)(Mathf.Clamp(size * blockSize / 2 - GetMaxAxisValue(Vector3.Scale(point - position, cubeSide.forward)), 0, size * blockSize) / blockSize), 0, size - 1);

            // blocks must hold size*size entries for each side, or this index runs out of range.
            int index = side * size * size + x * size + z;
            return blocks[index];
        }

        return null;
    }

    public WorldBlock[]  GetNeighboursToBlockAtPoint(Vector3 point)
    {
        WorldBlock targetBlock = GetWorldBlockAtPoint(point);
        if(!targetBlock)
        {
            // A point that maps to no face yields an empty array, not null.
            return new WorldBlock[0];
        }

        // Stepping slightly more than one block moves each probe past the shared border into the
        // next cell.
        float offset = 0.1f;
        float delta = offset + targetBlock.size;

        Vector3 deltaRight = targetBlock.right * delta;
        Vector3 deltaForward = targetBlock.forward * delta;
        Vector3 deltaUp= targetBlock.up * delta;

        // The first four probes stay on the same plane. The last four also step against the
        // block's up axis, toward cells over an edge.
        Vector3[] points = new Vector3[]{ targetBlock.position + deltaRight,
                                          targetBlock.position - deltaRight, 
                                          targetBlock.position + deltaForward, 
                                          targetBlock.position - deltaForward,
                                          targetBlock.position - deltaUp + deltaRight, 
                                          targetBlock.position - deltaUp - deltaRight, 
                                          targetBlock.position - deltaUp + deltaForward,
                                          targetBlock.position - deltaUp - deltaForward};

        // Collection stops at four hits, so later probes are skipped once four blocks are found.
        int maxNeighbours = 4;
        System.Collections.Generic.List<WorldBlock> neighbours = new System.Collections.Generic.List<WorldBlock>();

        for(int i = 0; i < points.Length; i++)
        {
            WorldBlock neigbour = GetWorldBlockAtPoint(points[i]);
            if(neigbour)
            {
                neighbours.Add(neigbour);
            }

            if(neighbours.Count == maxNeighbours)
            {
                break;
            }
        }

        return neighbours.ToArray();
    }

    /// <summary>
    /// Returns the signed component with the largest magnitude, with ties going to the earlier
    /// axis. After Scale with a unit axis this is the signed offset along that axis: (0,-7,0) gives
    /// -7.
    /// </summary>
    private float GetMaxAxisValue(Vector3 vector)
    {
        float max = 0;

        for(int i = 0; i < 3; i++)
        {
            if(Mathf.Abs(max) < Mathf.Abs(vector[i]))
            {
                max = vector[i];
            }
        }

        return max;
    }

    [ContextMenu("Generate")]
    public void Generate()
    {
        Clear();

        // Allocates size*size slots per face; for example, size 4 with six sides gives 96.
        blocks = new WorldBlock[size * size * sides.Length];
        for(int side = 0; side < sides.Length; side++)
        {
            for(int x = 0; x < size; x++)
            {
                for(int z = 0; z < size; z++)
                {
                    int index = side * size * size + x * size + z;
                    blocks[index] = GenerateBlock(sides[side], x, z);
                }
            }
        }
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        // Always takes child 0 because DestroyImmediate removes it at once, shrinking childCount.
        // Every child is deleted, not only blocks.
        while(transform.childCount > 0)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

        blocks = new WorldBlock[0];
    }

    private WorldBlock GenerateBlock(CubeSide cubeSide, int x, int y)
    {
        float mid = blockSize * size / 2;

        // Computes the centre of cell (0,0). It starts at the face centre normal*mid, goes to the
        // corner at +forward and -right, then moves half a block back inward. With size 4 and
        // blockSize 10 this gives normal*20 + forward*15 - right*15.
        Vector3 deltaMid = transform.position + (cubeSide.normal + cubeSide.forward - cubeSide.right) * mid - (cubeSide.forward - cubeSide.right) * blockSize / 2;
        Vector3 delta = cubeSide.right * x * blockSize - cubeSide.forward * y * blockSize;

        WorldBlock block = WorldBlock.Create(deltaMid + delta, Quaternion.identity);
        block.name = string.Format("WorldBlock[{0}]", cubeSide.name);
        block.size = blockSize;

        block.transform.parent = transform;
        // Aligns the block's up with the face normal; WorldBlock's gizmo uses transform.up to
        // flatten its outline.
        block.transform.up = cubeSide.normal;

        return block;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        // A cyan cube 0.25 block narrower than the world; size 4 and blockSize 10 draw 37.5 across
        // instead of 40.
        Gizmos.DrawCube(transform.position, Vector3.one * (size - 0.25f) * blockSize);
    }

    #endregion
}
