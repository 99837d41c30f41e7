/*
 * Scheme difficulty levels, plus NONE and a separate MISSION value.
 */
using UnityEngine;

public enum SchemeDifficulty
{
    NONE,
    EASY,
    MEDIUM,
    HARD,
    MISSION
}
