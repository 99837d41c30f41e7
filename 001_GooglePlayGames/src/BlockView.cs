using UnityEngine;

/// <summary>
/// The art of a block, kept apart from its roads so that it can be pooled.
/// </summary>
public class BlockView : MonoBehaviour
{
    public GameObject view;

    public GameObject GetView()
    {
        return view;
    }
}
