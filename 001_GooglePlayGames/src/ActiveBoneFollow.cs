/*
 * Each frame, copies the position and rotation of the first bone found active at enable time; with
 * none active it stays put.
 */
using System.Linq;
using UnityEngine;

public class ActiveBoneFollow : MonoBehaviour
{
    public Transform[] bones;

    Transform bone;

    void OnEnable()
    {
        bone = bones.FirstOrDefault(e => e.gameObject.active);
    }

    void Update()
    {
        if (bone)
        {
            this.transform.position = bone.position;
            this.transform.rotation = bone.rotation;
        }
    }
}
