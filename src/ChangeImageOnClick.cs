/*
 * Swaps the Image between two sprites on every Update call. isPressed flips each frame, so the
 * sprite alternates frame by frame whatever its starting value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageOnClick : MonoBehaviour
{
    public bool isPressed;
    public Image Image;
    public Sprite Normal;
    public Sprite SpriteWhenClicked;

    // Update is called once per frame
    void Update()
    {
        if (isPressed == false)
        {
            Image.sprite = SpriteWhenClicked;
            isPressed = true;
        }
        else if (isPressed == true)
        {
            Image.sprite = Normal;
            isPressed = false;
        }
    }
}
