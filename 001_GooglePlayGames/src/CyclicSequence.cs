/*
 * Returns the configured difficulties one per call in a repeating cycle, each wrapped in a
 * SchemeInfo with no name.
 */
using UnityEngine;

public class CyclicSequence : SchemeSequence
{
    public SchemeDifficulty[] schemes;
    private int iterator;

    public override SchemeInfo[] GetNext(Block sender = null, Block init = null)
    {
        SchemeInfo[] result = new SchemeInfo[]
        {
            new SchemeInfo()
            {
                difficulty = schemes[iterator]
            }
        };

        iterator++;
        // With three entries the index runs 0, 1, 2, 0. An empty array throws at the lookup above.
        iterator %= schemes.Length;

        return result;
    }
}
