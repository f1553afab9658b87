using UnityEngine;
using UnityEngine.UI;

public class UnlockPage : MonoBehaviour
{
    public Button button;
    public Image skinImg;
    public Sprite[] heliSkinSprites;

    void Awake()
    {
        button.onClick.AddListener(() => gameObject.SetActive(false));
    }

    /// <summary>
    /// index must lie within heliSkinSprites.
    /// </summary>
    public void ShowUnlock(SkinType skinType, int index, bool showAd)
    {
        skinImg.sprite = heliSkinSprites[index];
        gameObject.SetActive(true);
    }
}
