/*
 * Three quality levels: Low, Medium and Hight.
 */
using UnityEngine;

public enum ViewQuality
{
    Low,
    Medium,
    Hight
}
