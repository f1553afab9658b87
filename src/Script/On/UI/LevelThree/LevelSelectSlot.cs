/*
 * One slot of the level select grid: Set fills in the level number, an optional tutor id and a
 * thumbnail, and a click passes the slot's idx to the LevelSelectUI given in Set, so Set must run
 * before any click.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectSlot : MonoBehaviour
{
    internal LevelSelectUI levelSelectUI;
    public Button button;
    public TextMeshProUGUI label;
    internal int idx;
    public TextMeshProUGUI tutorIDLabel;
    public RawImage img;
    public Image whiteImg;

    void Awake()
    {
        button.onClick.AddListener(_OnClick);
    }

    public void Set(LevelSelectUI levelSelectUI, int idx,int tutorID, Texture2D thumb,bool hasDuplicateTutorIdx)
    {
        this.levelSelectUI = levelSelectUI;
        this.idx = idx;
        label.text = idx.ToString();

        // A negative tutorID leaves the label empty; a duplicate id is shown in red.
        if (tutorID < 0)
        {
            tutorIDLabel.text = "";
        }
        else
        {
            tutorIDLabel.text = tutorID.ToString();
            tutorIDLabel.color = hasDuplicateTutorIdx ? Color.red : Color.black;
        }

        // With a thumbnail, the white overlay is mostly transparent (alpha 0.25) so the image
        // shows through; without one its alpha is 0.8.
        if (thumb != null)
        {
            img.texture = thumb;
            img.gameObject.SetActive(true);
            whiteImg.color = new Color(1, 1, 1, 0.25f);
        }
        else
        {
            img.gameObject.SetActive(false);
            whiteImg.color = new Color(1, 1, 1, 0.8f);
        }
    }

    void _OnClick()
    {
        levelSelectUI.OnButtonClick(idx);
    }
}
