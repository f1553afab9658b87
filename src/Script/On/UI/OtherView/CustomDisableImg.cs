/*
 * Swaps this Image to disableSprite each frame while the Button on this object or its nearest
 * ancestor is disabled, restoring the sprite captured in Awake otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomDisableImg : MonoBehaviour
{
    Button button;
    Sprite normalSprite;
    Image image;
    public Sprite disableSprite;

    void Awake()
    {
        image = GetComponent<Image>();
        button = GetComponentInParent<Button>();
        normalSprite = image.sprite;
    }

    void Update()
    {
        if (button.enabled)
        {
            image.sprite = normalSprite;
        }
        else
        {
            image.sprite = disableSprite;
        }
    }
}
