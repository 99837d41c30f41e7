/*
 * Declares Connect and Discnnect as public methods with empty bodies.
 */
using UnityEngine;

public class SocialContainer : MonoBehaviour {
    public void Connect() {

    }

    public void Discnnect() {

    }
}
