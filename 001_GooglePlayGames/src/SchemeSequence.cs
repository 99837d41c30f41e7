/*
 * Base scheme source. Every call returns a single new SchemeInfo named roadblock_01, with its
 * difficulty left at the default.
 */
using UnityEngine;

public class SchemeSequence : MonoBehaviour 
{
    public virtual SchemeInfo[] GetNext(Block sender = null, Block init = null)
    {
        return new SchemeInfo[]
        {
            new SchemeInfo() { name = "roadblock_01" }
        };
    }
}
