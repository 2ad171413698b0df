/*
 * Base window that shows or hides itself by toggling its GameObject; subclasses can override
 * either method.
 */
using UnityEngine;

public class WindowController : MonoBehaviour
{
    public virtual void Show()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
