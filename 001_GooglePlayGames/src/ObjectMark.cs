using UnityEngine;

/// <summary>
/// Тип объектов
/// </summary>
public enum ObjectMark
{
    /// <summary>
    /// Препятсвия
    /// </summary>
    Obstacle,
    /// <summary>
    /// Бонусы
    /// </summary>
    Bonus,
    /// <summary>
    /// Монетки
    /// </summary>
    Coin,
    /// <summary>
    /// Объекты миссий
    /// </summary>
    Mission
}
