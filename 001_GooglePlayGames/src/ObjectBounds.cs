/*
 * Splits a model into spatial cells so that parts outside a camera's view can be switched off.
 * Calculate grows bounds over all child renderers and divides them into 8^octreeDepth equal boxes.
 * It moves each renderer's object under one node object for the box containing its position, then
 * grows each node's box over that node's renderers. Cull tests each node box against the camera
 * frustum, taken in this object's local frame, and activates or deactivates the node. isVisible
 * reports whether any node is active. KVP is a plain key-and-value pair that the nodes extend.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class KVP<TKey, TValue>
{
    public TKey key;
    public TValue value;

    public KVP()
    {

    }

    public KVP(TKey newKey, TValue newValue)
    {
        key = newKey;
        value = newValue;
    }
}

public class ObjectBounds : MonoBehaviour
{
    public Bounds bounds;
    int octreeDepth = 1;

    [Serializable]
    public class OctreeNode : KVP<Bounds, GameObject>
    {
        public OctreeNode(Bounds newKey, GameObject newValue)
        {
            key = newKey;
            value = newValue;
        }
    }
    [SerializeField]
    public List<OctreeNode> octreeNodes = new List<OctreeNode>();
    public bool isVisible
    {
        get
        {
            return octreeNodes.Any(e => e.value.activeSelf == true);
        }
    }
    void SubdivideBounds(Bounds sourceBounds, int depth, List<Bounds> subdividedBounds)
    {
        // Depth 0 adds nothing, so Calculate would create no nodes.
        if (depth == 0)
            return;
        Vector3 extents = sourceBounds.extents * 0.5f;
        Vector3 center = sourceBounds.center;
        Bounds newBounds = new Bounds();
        for (int x = -1; x < 2; x += 2)
        {
            for (int y = -1; y < 2; y += 2)
            {
                for (int z = -1; z < 2; z += 2)
                {
                    // Each of the 8 octants is centered a quarter of the parent size off center on
                    // every axis. Example: a 4-unit box at the origin gives children of size 2
                    // centered at ±1.
                    Vector3 newCenter = center + new Vector3(extents.x * x, extents.y * y, extents.z * z);
                    newBounds.center = newCenter;
                    newBounds.size = sourceBounds.size * 0.5f;
                    // Only the deepest level is collected, so depth 2 yields 64 boxes.
                    if (depth > 1) //recursive child subdivide
                    {
                        SubdivideBounds(newBounds, depth - 1, subdividedBounds);
                    }
                    else
                    {
                        subdividedBounds.Add(newBounds);
                    }
                }
            }
        }
    }

    void AddElementToOctreeNode(Bounds octreeNode, GameObject newElement)
    {
        GameObject nodeObject = null;
        // Nodes are matched by equal bounds, so renderers in the same box share one node object.
        int nodeIndex = octreeNodes.FindIndex(each => each.key == octreeNode);
        if (nodeIndex < 0)
        {
            nodeObject = new GameObject("Octree node " + (octreeNodes.Count));
            nodeObject.transform.parent = transform;
            octreeNodes.Add(new OctreeNode(octreeNode, nodeObject));
        }
        else
        {
            nodeObject = octreeNodes[nodeIndex].value;
        }
        newElement.transform.parent = nodeObject.transform;

    }

    public void Calculate()
    {
        var renders = GetComponentsInChildren<Renderer>().ToList();
        foreach (Renderer renderer in renders)
            bounds.Encapsulate(renderer.bounds);
        List<Bounds> newOctree = new List<Bounds>((int)Mathf.Pow(8, octreeDepth));
        SubdivideBounds(bounds, octreeDepth, newOctree);
        foreach (Renderer one in renders)
        {
            foreach (Bounds octreeNodeBounds in newOctree)
            {
                if (octreeNodeBounds.Contains(one.transform.position))
                {
                    AddElementToOctreeNode(octreeNodeBounds, one.gameObject);
                    // A renderer sitting on a shared face goes to the first box that contains it.
                    break;
                }
            }
        }

        foreach (OctreeNode node in octreeNodes)
        {
            var rnds = node.value.GetComponentsInChildren<Renderer>();
            foreach (Renderer rndr in rnds)
            {
                // The node box is grown rather than rebuilt, so it covers both the octant and its
                // renderers.
                node.key.Encapsulate(rndr.renderer.bounds);
            }
        }
    }

    public void Cull(Camera camera)
    {
        Transform camTransform = camera.transform;
        Vector3 position = camTransform.position;
        Quaternion rotation = camTransform.rotation;
        // The camera is moved temporarily by this object's inverse position and rotation so the
        // frustum planes come out in the local frame. Its pose is restored right after.
        camTransform.position = transform.InverseTransformPoint(camTransform.position);
        camTransform.rotation = Quaternion.Inverse(transform.rotation) * camTransform.rotation;
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera); // Ordered [Left, Right, Down, Up, Near, Far]
        camTransform.position = position;
        camTransform.rotation = rotation;

        for (int i = 0; i < octreeNodes.Count; i++)
        {
            OctreeNode oct = octreeNodes[i];
            // A node is active when any part of its box lies inside or crosses the frustum.
            bool isActive = GeometryUtility.TestPlanesAABB(planes, oct.key);
            oct.value.SetActive(isActive);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.matrix = Matrix4x4.TRS(position, rotation, localScale);
        
        foreach (OctreeNode node in octreeNodes)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireCube(node.key.center, node.key.size);
        }
    }
}
