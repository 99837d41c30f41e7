using System;
using UnityEngine;

/// <summary>
/// One block of the cube world: its roads and the obstacle scheme spawned on them while the hero is
/// near.
/// </summary>
public class Block : MonoBehaviour
{
    public Road[] roads;
    public DistanceDependentObjectActivation activator;
    public string currentSchemeName;
    public int entryPoint;

    public event Action<Block> onInit = (a) => { };
    public event Action<Block> onEnter = (a) => { };
    public event Action<Block> onLeave = (a) => { };
    public event Action<Block> onRemove = (a) => { };

    /// <summary>
    /// Spawns the scheme the scenario asks for, laid out for the side facing the hero's block.
    /// </summary>
    public void Init(Block block)
    {
        SchemeManager manager = GetComponentInChildren<SchemeManager>();
        if (manager && manager.currentScheme)
        {
            Remove();
        }
        entryPoint = (int)GetSide(block);
        SchemeScenario scenario = SchemeScenario.Find();
        if (manager && scenario)
        {
            foreach (SchemeInfo info in scenario.GetNextSchemes(block, this))
            {
                BlockScheme[] found = manager.schemes.FindAll(e => e.enterPoint == entryPoint && (info.name == null ? info.DifficultyMatch(e) : info.TotalMatch(e))).ToArray();
                if (found.Length > 0)
                {
                    BlockScheme prefab = found[UnityEngine.Random.Range(0, found.Length)];
                    GameObject scheme = SceneResources.Pop(prefab.gameObject, position, rotation);
                    scheme.transform.parent = transform;
                    scheme.SetActive(true);
                    manager.currentScheme = scheme.GetComponent<BlockScheme>();
                    currentSchemeName = prefab.name;
                    manager.currentScheme.Init(this);
                    break;
                }
            }
        }
        onInit(this);
    }

    public void Enter()
    {
        onEnter(this);
    }

    public void Leave()
    {
        onLeave(this);
    }

    public void Remove()
    {
        SchemeManager manager = GetComponentInChildren<SchemeManager>();
        if (manager && manager.currentScheme)
        {
            BlockScheme scheme = manager.currentScheme;
            manager.currentScheme = null;
            currentSchemeName = null;
            scheme.Remove(this);
            scheme.transform.parent = null;
            scheme.gameObject.SetActive(false);
            SceneResources.Push(scheme.gameObject);
        }
        onRemove(this);
    }

    /// <summary>
    /// The side of this block (N is its forward) that looks toward the given block.
    /// </summary>
    private BlockSide GetSide(Block block)
    {
        Vector3 local = block ? Quaternion.Inverse(rotation) * (block.position - position) : Vector3.zero;
        if (Mathf.Abs(local.z) >= Mathf.Abs(local.x))
        {
            return local.z >= 0 ? BlockSide.N : BlockSide.S;
        }
        return local.x > 0 ? BlockSide.E : BlockSide.W;
    }
}
