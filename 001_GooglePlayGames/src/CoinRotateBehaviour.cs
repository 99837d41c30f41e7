/*
 * Spins a coin by applying each rotation step broadcast by the scene's CoinRotator. It subscribes
 * while enabled and unsubscribes when disabled.
 */
using UnityEngine;

public class CoinRotateBehaviour : MonoBehaviour
{
    /// <summary>
    /// Looked up through Finder on every access instead of being cached.
    /// </summary>
    private CoinRotator rotator
    {
        get
        {
            return Finder.Find<CoinRotator>();
        }
    }

    void OnEnable()
    {
        // Rotation resets on every enable, so rotation built up before a disable does not carry
        // over.
        transform.localRotation = Quaternion.identity;
        if (rotator)
        {
            rotator.onRotate += OnCoinRotate;
        }
    }

    void OnCoinRotate(Quaternion rotation)
    {
        transform.localRotation *= rotation;
    }

    void OnDisable()
    {
        if (rotator)
        {
            rotator.onRotate -= OnCoinRotate;
        }
    }
}
