using UnityEngine;

/// <summary>
/// MonoBehaviour representing helper for line masked movement
/// </summary>
public class LineMaskedMovementHelper : MonoBehaviour {

	/// <summary>
	/// mask for valid road lines
	/// </summary>
    public static int mask = 7;

    /// <summary>
    /// check if a given road line is valid according to bit mask
    /// </summary>
    /// <param name='line'>
    /// Line.
    /// </param>
    public static bool IsLineValid (int line)
    {
        // Bit n of mask enables line n; the default 7 enables lines 0, 1 and 2.
        return (((1 << line) & mask) != 0);
    }

    /// <summary>
    /// Gets the valid line to which we can move.
    /// </summary>
    /// <returns>
    /// The valiable line.
    /// </returns>
    public static int GetValiableLine ()
    {
        int validLine = 0;
        
        // return the first valid line close enough to the player line,
        // else the last valid road line
        for (int i = 0; i < 3; ++i) {
            if (IsLineValid (i)) {
                validLine = i;
                if (Hero.Find ().movementState.line - i < 2) {
                    return i;
                }
            }
        }
        
        return validLine;
    }
}
