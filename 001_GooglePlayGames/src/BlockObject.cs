/*
 * Base class for objects placed on a level block. Awake subscribes the virtual handlers to
 * parentBlock's init, enter, leave and remove events. The component is enabled on block enter and
 * disabled on block leave.
 */
using UnityEngine;

// Используется для использования на уровневом блоке
public class BlockObject : MonoBehaviour
{
    // Ссылка на обьект в пуле.
    public Block parentBlock;

    protected virtual void Awake()
    {
        parentBlock.onInit += Init;
        parentBlock.onEnter += OnBlockEnter;
        parentBlock.onLeave += OnBlockLeave;
        parentBlock.onRemove += Remove;
        // The component starts disabled, so per-frame callbacks in subclasses do not run before
        // the block is entered.
        enabled = false;
    }

    protected virtual void OnAwake()
    {
    }

    public virtual void Init(Block block)
    {
    }

    public virtual void Remove(Block block)
    {
    }

    public virtual void OnBlockEnter(Block block)
    {
        enabled = true;
    }

    public virtual void OnBlockLeave(Block block)
    {
        enabled = false;
    }
}
