/// <summary>
/// Element without a look of its own that groups the elements under it.
/// </summary>
public class UIContainer : UIElement
{
}
