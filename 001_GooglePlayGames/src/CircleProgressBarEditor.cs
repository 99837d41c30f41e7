/// <summary>
/// Mesh of the circle progress bar: two halves whose UVs turn to uncover the ring.
/// </summary>
public class CircleProgressBarEditor : MeshEditor
{
    public float leftAngle;
    public float rightAngle;

    public void RotateLeftUV1(float angle)
    {
        leftAngle += angle;
    }

    public void RotateRightUV1(float angle)
    {
        rightAngle += angle;
    }

    public void UpdateAlpha(float alpha)
    {
        this.alpha = alpha;
    }
}
