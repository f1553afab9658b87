using System;
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    public Button button;
    public GameObject lockImg;
    public GameObject selectedFrame;
    public GameObject highlightFrame;

    public event Action<int> onClick;

    int index;

    /// <summary>
    /// The state is kept only as the frame's active flag, so it survives with no separate field.
    /// </summary>
    public bool isSelected
    {
        get { return selectedFrame.activeSelf; }
        set { selectedFrame.SetActive(value); }
    }

    public bool isHighlighted
    {
        get { return highlightFrame.activeSelf; }
        set { highlightFrame.SetActive(value); }
    }

    void Awake()
    {
        // index is read at click time, so Setup may run after Awake.
        button.onClick.AddListener(() => onClick?.Invoke(index));
    }

    public void Setup(SkinType skinType, int index)
    {
        this.index = index;
        gameObject.name = skinType + "Skin" + index;
    }

    public void Refresh()
    {
        // Always checks helicopter skins, whatever type was passed to Setup.
        lockImg.SetActive(!G.record.IsUnlockHeliSkin(index));
    }
}
