/*
 * Whether something starts shown, hidden, or with NONE chosen.
 */
using UnityEngine;

public enum StartAt
{
    Show,
    Hide,
    NONE
}
