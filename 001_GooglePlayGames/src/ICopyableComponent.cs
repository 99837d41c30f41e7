/*
 * Contract for a component that copies onto another given component.
 */
using UnityEngine;

public interface ICopyableComponent
{
    void CopyTo(Component newComponent);
}
