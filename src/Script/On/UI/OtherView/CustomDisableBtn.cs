/*
 * Each frame shows disableSprite while the Button component is disabled, and the sprite captured
 * in Awake otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomDisableBtn : MonoBehaviour
{
    Button button;
    Sprite normalSprite;
    public Sprite disableSprite;

    void Awake()
    {
        button = GetComponent<Button>();
        normalSprite = button.image.sprite;
    }

    void Update()
    {
        // Checks enabled, not interactable.
        if (button.enabled)
        {
            button.image.sprite = normalSprite;
        }
        else
        {
            button.image.sprite = disableSprite;
        }
    }
}
