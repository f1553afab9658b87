/*
 * Shows the level number as "Lv.N" and, when G.canShowUISelect allows, toggles the level select
 * panel on click.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelLabel : MonoBehaviour
{
    Button button;
    public TextMeshProUGUI label;

    void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(() =>
        {
            if (G.canShowUISelect)
            {
                var isShow = !G.ui.levelSelectUI.gameObject.activeSelf;
                G.ui.levelSelectUI.gameObject.SetActive(isShow);

                // Opening rescans the levels before the panel refreshes, so it lists current data.
                if (isShow)
                {
                    G.levelManager.Scan();
                    G.ui.levelSelectUI.Refresh();
                }
            }
        });
    }

    public void SetLevelIdx(int levelIdx)
    {
        label.text = "Lv." + levelIdx;
    }
}
