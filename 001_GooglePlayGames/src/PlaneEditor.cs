/// <summary>
/// Mesh helper of a single plane.
/// </summary>
public class PlaneEditor : MeshEditor
{
}
