/// <summary>
/// Text label.
/// </summary>
public class UIText : UIElement
{
    public string text = "";
    public float alpha = 1f;
}
