using UnityEngine;

/// <summary>
/// Textured quad; a view not ready to hide stays up (its hide animation is still playing).
/// </summary>
public class UIView : UIElement
{
    public Vector2 size;
    public Texture texture;
    public float alpha = 1f;
    public bool readyToHide = true;

    public override bool show
    {
        get { return base.show; }
        set
        {
            if (value || readyToHide)
            {
                base.show = value;
            }
        }
    }
}
