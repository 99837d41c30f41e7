using UnityEngine;

/// <summary>
/// Тип объекта назначенного для локализации.
/// </summary>
public enum LocalizedObjectType
{
    /// <summary>
    /// STRING is 0, the default for unset fields. INVALID comes last.
    /// </summary>
    STRING,
    GAME_OBJECT,
    AUDIO,
    TEXTURE,
    INVALID
}
