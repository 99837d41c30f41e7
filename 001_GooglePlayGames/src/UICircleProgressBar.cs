/*
 * Shows progress as a circle filled in two halves by rotating each half's UV1 through the attached
 * editor component, applying only the change from each stored angle.
 */
using UnityEngine;

[RequireComponent(typeof(CircleProgressBarEditor))]
public class UICircleProgressBar : UIProgressBar
{

    private const float FULL_ROTATION = 180f;

    public float progressValue = 1f;
    private float leftPartAngle;
    private float rightPartAngle;
    private CircleProgressBarEditor meshEditorPointer;

    private CircleProgressBarEditor meshEditor
    {
        get
        {
            if (meshEditorPointer == null)
            {
                meshEditorPointer = GetComponent<CircleProgressBarEditor>();
            }
            return meshEditorPointer;
        }
    }

    public override float progress
    {
        get
        {
            return progressValue;
        }
        set
        {
            // Out-of-range values are clamped to 0..1 before any rotation.
            UpdateProgress(Mathf.Clamp01(value));
        }
    }

    private void UpdateProgress(float progress)
    {
        progressValue = progress;
        float x = 1f - progress;
        // Left half empties first: progress 0.75 gives x 0.25 and a target of 90 degrees.
        float deltaAngle = FULL_ROTATION * Mathf.Clamp01(x * 2) - leftPartAngle;
        if (deltaAngle != 0)
        {
            meshEditor.RotateLeftUV1(deltaAngle);
        }
        leftPartAngle += deltaAngle;
        // Right half turns the opposite way once x passes 0.5: progress 0.25 gives target 90,
        // rotation -90, and rightPartAngle rises by 90.
        float rightPartDeltaAngle = -(FULL_ROTATION * Mathf.Clamp01((x - 0.5f) * 2) - rightPartAngle);
        if (rightPartDeltaAngle != 0)
        {
            meshEditor.RotateRightUV1(rightPartDeltaAngle);
        }
        meshEditor.UpdateAlpha(meshEditor.alpha);
        rightPartAngle -= rightPartDeltaAngle;
    }
}
