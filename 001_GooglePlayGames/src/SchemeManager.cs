using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The schemes a block can take, and the one spawned on it now.
/// </summary>
public class SchemeManager : MonoBehaviour
{
    public List<BlockScheme> schemes = new List<BlockScheme>();
    public BlockScheme currentScheme;
}
