/*
 * Copies a component onto another GameObject only when it implements ICopyableComponent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class ComponentExtensions
{
    /// <summary>
    /// Adds a new component of the same runtime type and fills it through CopyTo; otherwise returns
    /// the original instance.
    /// </summary>
    public static T CopyTo<T>(this T self, GameObject target) where T : Component
    {
        ICopyableComponent copyable = self as ICopyableComponent;
        if (copyable != null)
        {
            var resultAsComponent = target.AddComponent(self.GetType());
            copyable.CopyTo(resultAsComponent);
            return resultAsComponent as T;
        }

        return self;
    }
}
